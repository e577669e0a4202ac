/*
 * Records purchase-flow events by forwarding each one to AidedBase.GABasePort and appending a copy
 * to a local text log. Every public event method pairs one of five fixed category fields with a
 * fixed action name and an optional label, then calls SendGAReport. SendGAReport sends to the port
 * when one is set, and calls WriteGALogFile only if the Log folder already exists. The timing
 * methods turn a start DateTime into whole elapsed seconds, rounded up, and send that number as
 * the label. GAOpenBuyDialog reports only while the static _isFirstStrat flag is true, and errors
 * are written through AidedBase.LogProt rather than thrown to callers.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using TS.Base;

namespace IxdeNia.Helpers.Context
{
    /// <summary>
    /// Stateless apart from the static _isFirstStrat flag and the log path, so every method can be
    /// called from anywhere without creating an instance.
    /// </summary>
    internal class GAHelpers
    {
        // 购买流程埋点变量
        private static readonly string _buyModule = "Buy_Module";
        // 商品信息页埋点变量
        private static readonly string _goodsInfoPageCollect = "GoodsInfoPage_Collect";
        // 支付页面埋点变量
        private static readonly string _paymentPageCollect = "PaymentPage_Collect";
        // 订单页面埋点变量
        private static readonly string _orderPageCollect = "OrderPage_Collect";
        // 产品页面埋点变量
        private static readonly string _productPerformance = "ProductPerformance";

        /// <summary>
        /// Computed once when the type initializes, as BaseDirectory\Log\GALog.txt, so every record
        /// from this process is appended to the same file.
        /// </summary>
        private static string gaLogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", "GALog.txt");

        /// <summary>
        /// Starts true and only GAOpenBuyDialog sets it to false. It is internal and not readonly,
        /// so other code in the assembly can set it back to true to allow another open-dialog
        /// event.
        /// </summary>
        internal static bool _isFirstStrat = true;

        #region Public Methods

        /// <summary>
        /// 统计项：1、GA实际应用Category和Action、Label时候不能使用中文，采用类似单词加下划线；2、Label名称尽量不要包含下划线
        /// </summary>
        /// <param name="category">统计大类</param>
        /// <param name="action">统计具体动作</param>
        /// <param name="label">统计内容</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendGAReport(string category, string action, string label = "")
        {
            // These account values are the same on every call and are handed unchanged to the port
            // together with the caller's category, action and label.
            string gaAccount = "UA-000000000-0";
            string gaAccountKey = "YOUR_GA_ACCOUNT_KEY";
            // The remote send and the local write share this one try block, so an exception thrown
            // by the port also skips the local log entry for that event.
            try
            {
                // With no port assigned, nothing is sent anywhere, but the event can still reach
                // the local log below.
                if (AidedBase.GABasePort != null)
                {
                    // ProductType.Purchase is cast to int for the port's first argument, and
                    // category, action and label are passed through in that order.
                    AidedBase.GABasePort.SendGAReport((int)ProductType.Purchase, gaAccount, gaAccountKey, category, action, label, true);
                }

                // The local log is written only when the Log folder that WriteGALogFile writes into
                // exists in the program's base directory.
                if (Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log")))
                {
                    // Runs after the send attempt. This check means WriteGALogFile's own folder
                    // creation never takes effect on this path, because a missing folder skips the
                    // call entirely.
                    WriteGALogFile(category, action, label);
                }
            }
            catch (Exception e)
            {
                // Every exception ends here and is not rethrown, so event reporting cannot break
                // the caller. With no LogProt set, the `?.` drops the error silently.
                AidedBase.LogProt?.Error($"{nameof(SendGAReport)}方法PD，错误：{e.Message}", e);
            }
        }

        /// <summary>
        /// Appends one two-line record to gaLogFile. The first line is a timestamp, and the second
        /// holds the three fields, each padded with spaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void WriteGALogFile(string category, string action, string label = "")
        {
            // Declared outside the try so the catch block can still reach the stream.
            FileStream file = null;
            try
            {
                // The whole record is built in memory first, so it goes to the file in one Write
                // call.
                StringBuilder sb = new StringBuilder();
                // Local time is formatted as yyyy/MM/dd HH:mm:ss on its own line, for example
                // "2020/01/02 03:04:05".
                sb.Append($"{DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")}{Environment.NewLine}");
                sb.Append($"HitsType：{category}");
                // Pads the value to at least 32 characters: "Buy_Module" has 10 characters and
                // gets 22 spaces, while a value of 40 characters gets none, so the columns line up
                // only for short values. A null category throws at .Length and ends up in the
                // catch.
                sb.Append(' ', Math.Max(0, 32 - category.Length));
                sb.Append($"EventInfo_EventType：{action}");
                // Same 32-column padding for the action. A null action throws here for the same
                // reason.
                sb.Append(' ', Math.Max(0, 32 - action.Length));
                sb.Append($"EventInfo_EventValue：{label}");
                // The label defaults to "", so a call without a label adds 32 spaces after an
                // empty value.
                sb.Append(' ', Math.Max(0, 32 - label.Length));
                // Ends the fields line, so the next record's timestamp starts on a new line.
                sb.Append(Environment.NewLine);
                // Creates the folder when this method is called directly, so the FileStream below
                // does not fail because the directory is missing.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"\Log"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"\Log");
                }

                // OpenOrCreate keeps the existing contents instead of truncating them.
                // FileShare.ReadWrite lets other handles read and write the file while this one is
                // open.
                using (file = new FileStream(gaLogFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    // Moving to the end turns the write into an append. Without this line, each
                    // record would overwrite the start of the file.
                    file.Position = file.Length;
                    // Encoding.UTF8.GetBytes emits no byte-order mark, so records can be
                    // concatenated without stray marker bytes between them.
                    byte[] buffer = Encoding.UTF8.GetBytes(sb.ToString());

                    // Disposing the stream at the end of the using block flushes and closes it.
                    file.Write(buffer, 0, buffer.Length);
                }
            }
            catch (Exception e)
            {
                if (file != null)
                {
                    file.Flush();
                    file.Close();
                    file = null;
                }
                // A failed write, for example one caused by a locked file or a null argument, is
                // only logged. The record is lost and the exception is not rethrown.
                AidedBase.LogProt?.Error($"{nameof(WriteGALogFile)}方法，错误：{e.Message}", e);
            }
        }

        /// <summary>
        /// 打开购买弹窗
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAOpenBuyDialog()
        {
            // Only the first call sends, and every later call does nothing until the flag is set
            // back to true.
            if (_isFirstStrat)
            {
                // The flag is cleared before sending. If the send fails, the event is still
                // treated as reported and is not retried on the next call.
                _isFirstStrat = false;
                // 购买流程打开图标
                SendGAReport(_buyModule, "OpenBuyPdfDialog");
            }
        }

        /// <summary>
        /// 关闭购买弹窗
        /// </summary>
        /// <param name="label">关闭方式</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GACloseBuyDialog(string label)
        {
            // 购买流程关闭弹窗打点
            SendGAReport(_buyModule, "CloseBuyPdfDialog", label);
        }

        /// <summary>
        /// 在线服务点击次数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAOnlineServiceClicks()
        {
            // 商品信息页，在线服务点击次数
            SendGAReport(_buyModule, "ClickOnlineHelpTimes");
        }

        /// <summary>
        /// 官网链接点击次数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAWebSiteUrlClicks()
        {
            // 商品信息页，官网链接点击次数
            SendGAReport(_buyModule, "ClickOfficialWebsiteTimes");
        }

        /// <summary>
        /// 发送验证码点击次数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAVerificationCodeClickCount()
        {
            // 商品信息页，发送验证码按钮点击次数
            SendGAReport(_goodsInfoPageCollect, "GetvCodeBtnClickTimes");
        }

        /// <summary>
        /// 发送验证码成功
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAGetVerificationCodeSuc()
        {
            // 商品信息页，发送验证码成功次数
            SendGAReport(_goodsInfoPageCollect, "GetVerCode_Suc");
        }

        /// <summary>
        /// 发送验证码失败
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAGetVerificationCodeFailed()
        {
            // 商品信息页，发送验证码失败次数
            SendGAReport(_goodsInfoPageCollect, "GetVerCodeFailed");
        }

        /// <summary>
        /// 发送验证码失败原因
        /// </summary>
        /// <param name="label">失败原因标签</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAReasonOfGetVerifCodeFailed(string label)
        {
            // 商品信息页，发送验证码失败原因
            SendGAReport(_goodsInfoPageCollect, "FailedReasonOfGetVerifCode", label);
        }

        /// <summary>
        /// 折扣码按钮点击
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GADiscountCodeClicks()
        {
            // 商品信息页，折扣码按钮点击次数
            SendGAReport(_goodsInfoPageCollect, "DiscountCodeBntClickTimes");
        }

        /// <summary>
        /// 支付按钮点击次数
        /// </summary>
        /// <param name="label">点击次数标签</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPayButtonClicks(string label)
        {
            // 商品信息页，支付按钮点击次数
            SendGAReport(_goodsInfoPageCollect, "PayButtonClicks", label);
        }

        /// <summary>
        /// 支付提交成功次数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPaySubmitSuc()
        {
            // 商品信息页，支付提交成功次数
            SendGAReport(_goodsInfoPageCollect, "Submit_Suc");
        }

        /// <summary>
        /// 支付提交失败次数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPaySubmitFailed()
        {
            // 商品信息页，支付提交失败次数
            SendGAReport(_goodsInfoPageCollect, "Submit_Failed");
        }

        /// <summary>
        /// 支付提交失败原因
        /// </summary>
        /// <param name="label">提交失败原因</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPaySubmitFailedReason(string label)
        {
            // 商品信息页，支付提交失败原因
            SendGAReport(_goodsInfoPageCollect, "Submit_FailedReason", label);
        }

        /// <summary>
        /// 向左滚动图标点击次数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAScrollLeftClicks()
        {
            // 商品信息页，滚动略缩图，向左滚动图标点击次数
            SendGAReport(_goodsInfoPageCollect, "ScrollLeftClicks");
        }

        /// <summary>
        /// 向右滚动图标点击次数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAScrollRightClicks()
        {
            // 商品信息页，滚动略缩图，向右滚动图标点击次数
            SendGAReport(_goodsInfoPageCollect, "ScrollRightClicks");
        }

        /// <summary>
        /// 滚动原点点击次数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAScrollDotsClicks()
        {
            // 商品信息页，滚动略缩图，滚动原点点击次数
            SendGAReport(_goodsInfoPageCollect, "ScrollDotsClicks");
        }

        /// <summary>
        /// 勾选隐私政策复选框
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GASelectPrivacy()
        {
            // 商品信息页，勾选同意隐私政策checkbox
            SendGAReport(_goodsInfoPageCollect, "SelectPrivacy");
        }

        /// <summary>
        /// 取消勾选复选框
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GADeselectPrivacy()
        {
            // 商品信息页，未勾选隐私策略checkbox
            SendGAReport(_goodsInfoPageCollect, "DeselectPrivacy");
        }

        /// <summary>
        /// 隐私政策
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPrivacyClicks()
        {
            // 商品信息页，隐私政策点击次数
            SendGAReport(_goodsInfoPageCollect, "PrivacyClicks");
        }

        /// <summary>
        /// 条款及条件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GATermsConditionsClicks()
        {
            // 商品信息页，条款及条件点击次数
            SendGAReport(_goodsInfoPageCollect, "TermsConditionsClicks");
        }

        /// <summary>
        /// HTTPS安全提示弹窗
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAHttpSecurityToastTimes()
        {
            // 商品信息页，HTTPS安全提示的弹窗的打开次数
            SendGAReport(_goodsInfoPageCollect, "HTTPSecurityToastTimes");
        }

        /// <summary>
        /// 弹窗中跳转官网链接点击次数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAWebSiteUrlClicksFromToast()
        {
            // 商品信息页，弹窗中的跳转官网链接的点击次数
            SendGAReport(_goodsInfoPageCollect, "WebSiteUrlClicksFromToast");
        }

        /// <summary>
        /// 刷新二维码
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GARefreshQRCode()
        {
            // 支付页面，刷新二维码点击次数
            SendGAReport(_paymentPageCollect, "ClickRefreshQRCodeTimes");
        }

        /// <summary>
        /// 支付成功
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPaymentSuccessful()
        {
            //支付页面，支付成功的次数
            SendGAReport(_paymentPageCollect, "PayResult");
        }

        /// <summary>
        /// 支付超时
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPaymentTimeOut()
        {
            // 支付页面，支付超时
            SendGAReport(_paymentPageCollect, "PayOvertime");
        }

        /// <summary>
        /// 支付方式成功次数
        /// </summary>
        /// <param name="label">支付方式标签</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPaymentMethodOfSuc(string label)
        {
            // 支付页面，支付方式，支付方式成功次数
            SendGAReport(_paymentPageCollect, "PayMethodSt", label);
        }

        /// <summary>
        /// 支付商品信息
        /// </summary>
        /// <param name="label">商品信息标签</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPayGoodsInfo(string label)
        {
            // 支付页面，支付方式，支付商品信息
            SendGAReport(_paymentPageCollect, "PayGoodsInfo", label);
        }

        /// <summary>
        /// 返回按钮点击次数
        /// </summary>
        /// <param name="label">点击次数标签</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAReturnButtonClicks(string label)
        {
            // 支付页面，返回按钮点击次数
            SendGAReport(_paymentPageCollect, "ClickReturnButtonTimes", label);
        }

        /// <summary>
        /// 支付失败原因
        /// </summary>
        /// <param name="label">支付失败原因标签</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPayFailedReason(string label)
        {
            // 支付页面，支付方式，支付失败原因
            SendGAReport(_paymentPageCollect, "PayFailedReason", label);
        }

        /// <summary>
        /// 自动注册成功次数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAAutoRegisteResultSuc()
        {
            // 订单页，自动注册结果，注册成功次数
            SendGAReport(_orderPageCollect, "AutoRgStSuc");
        }

        /// <summary>
        /// 自动注册失败原因
        /// </summary>
        /// <param name="label">失败原因标签</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAAutoRegisteFailedReason(string label)
        {
            // 订单页，自动注册结果，注册失败原因
            SendGAReport(_orderPageCollect, "AutoRgStFailedReason", label);
        }

        /// <summary>
        /// 自动注册失败操作系统版本
        /// </summary>
        /// <param name="label">操作系统版本信息</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GASysVersionForRegisteFailed(string label)
        {
            // 订单页，自动注册，注册失败，系统版本
            SendGAReport(_orderPageCollect, "RgStFailedSysVersion", label);
        }

        /// <summary>
        /// 重新注册次数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GARegistAgainTimes()
        {
            // 订单页，重新注册，点击次数
            SendGAReport(_orderPageCollect, "RgAgainTimes");
        }

        /// <summary>
        /// 复制按钮点击次数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GACopyButtonClicks()
        {
            // 订单页，复制按钮，点击次数
            SendGAReport(_orderPageCollect, "CopyBtnClickTimes");
        }

        /// <summary>
        /// 激活按钮点击次数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAActivateClicks()
        {
            // 订单页，激活按钮，点击次数
            SendGAReport(_orderPageCollect, "ClickActivateBtn");
        }

        /// <summary>
        /// 商品信息加载时长
        /// </summary>
        /// <param name="dateTime">开始时间</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAGoodsDataLoadTime(DateTime dateTime)
        {
            // Elapsed ticks are divided by TicksPerSecond as a double, because the `* 1.0`
            // prevents integer division, and the result is rounded up. A start 2.3 s ago gives
            // 23,000,000 / 10,000,000 = 2.3, which becomes "3", and exactly 2.0 s gives "2". A
            // start time in the future gives zero or a negative value.
            string label = Math.Ceiling((DateTime.Now.Ticks - dateTime.Ticks) * 1.0 / TimeSpan.TicksPerSecond).ToString();
            // The elapsed-seconds string is sent as the label under the ProductPerformance
            // category, so the report carries the duration rather than a count.
            SendGAReport(_productPerformance, "GoodsDataLoadTime", label);
        }

        /// <summary>
        /// 支付提交时长
        /// </summary>
        /// <param name="dateTime">开始时间</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPaySubmitTime(DateTime dateTime)
        {
            // Uses the same round-up-to-whole-seconds calculation as GAGoodsDataLoadTime, measured
            // from the caller's start time to now.
            string label = Math.Ceiling((DateTime.Now.Ticks - dateTime.Ticks) * 1.0 / TimeSpan.TicksPerSecond).ToString();
            // Goes to ProductPerformance under the action GA_SubmitTime, with the seconds as the
            // label.
            SendGAReport(_productPerformance, "GA_SubmitTime", label);
        }

        /// <summary>
        /// 二维码刷新时间
        /// </summary>
        /// <param name="dateTime">刷新开始时间</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAReloadQRCodeTime(DateTime dateTime)
        {
            // The same seconds calculation is used here. A refresh finishing in 0.4 s reports "1",
            // and anything under one tick reports "0".
            string label = Math.Ceiling((DateTime.Now.Ticks - dateTime.Ticks) * 1.0 / TimeSpan.TicksPerSecond).ToString();
            // Sent under the action GA_QRCodeRefreshTime in the ProductPerformance category.
            SendGAReport(_productPerformance, "GA_QRCodeRefreshTime", label);
        }

        /// <summary>
        /// 支付成功时间
        /// </summary>
        /// <param name="dateTime">支付开始时间</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAPaySucTime(DateTime dateTime)
        {
            // The same round-up calculation measures the time from the payment start to this call.
            string label = Math.Ceiling((DateTime.Now.Ticks - dateTime.Ticks) * 1.0 / TimeSpan.TicksPerSecond).ToString();
            // Sent under the action PaySuccTime, sharing the ProductPerformance category with the
            // other timing events.
            SendGAReport(_productPerformance, "PaySuccTime", label);
        }

        /// <summary>
        /// 自动注册时间
        /// </summary>
        /// <param name="dateTime">时间差</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GAAutoRegistTime(DateTime dateTime)
        {
            // Although the parameter is documented as a time difference, the code treats it as a
            // start time and subtracts it from now, in the same way as the other timing methods.
            string label = Math.Ceiling((DateTime.Now.Ticks - dateTime.Ticks) * 1.0 / TimeSpan.TicksPerSecond).ToString();
            // This is the last of the five timing events, sent as AutoRegistTime under
            // ProductPerformance with the seconds as the label.
            SendGAReport(_productPerformance, "AutoRegistTime", label);
        }

        #endregion
    }
}
