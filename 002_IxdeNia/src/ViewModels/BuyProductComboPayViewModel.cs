/*
 * Drives a QR-code payment window. It shows the order's amount, product name and a QR image
 * decoded from a base64 data string, then runs two watchers side by side until the order ends. A
 * background loop polls the order status by token every five seconds, while a five-minute timer
 * masks the QR code as expired. DestroyTimerResource is the shared stop: it raises the stop flag
 * and stops the timer and stopwatch, and the success, failure, expiry, close and confirmed-return
 * paths all call it. A refresh fetches a new cart, stops the old watchers and restarts both
 * through InitPayPageDataRetry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using TS.Base;
using IxdeNia.Helpers;
using IxdeNia.Helpers.Context;
using IxdeNia.Models;
using IxdeNia.Services;

namespace IxdeNia.ViewModels
{
    public class BuyProductComboPayViewModel : ContextBase
    {
        private Window _thisWin;
        /// <summary>
        /// True once DestroyTimerResource has run, and false again when a polling run starts. The
        /// poll loop exits on it, and the close and return commands read it to report a failure
        /// reason only while the order is still open.
        /// </summary>
        private bool _isStopFlag;
        /// <summary>
        /// Counter raised by each PollingOrderInformation call; a loop keeps running only while its
        /// own number still equals this field.
        /// </summary>
        private int _pollingRun;
        /// <summary>
        /// Five-minute expiry timer, replaced by every QRCodeOverdueThread call; the previous one
        /// is stopped only through DestroyTimerResource.
        /// </summary>
        private System.Timers.Timer _flushQRCodeTimer;
        private Stopwatch _timeoutWatcher;
        /// <summary>
        /// Time the current QR code was shown. QRCodeOverdueThread resets it, and it is reported as
        /// the start of the payment-success timing.
        /// </summary>
        private DateTime _dateTime = DateTime.Now;
        /// <summary>
        /// Order token used for status queries; while it is empty the poll loop queries nothing.
        /// </summary>
        private string _orderToken = "";
        private string _paymentMethodsText;
        private string _toBePaidPrice;
        private ToastType _currentModeType;
        private byte[] _imageQRCode;
        private string _buyProductName;
        private bool _isWinMaskShow;
        private bool _isQRCodeMaskShow;
        private bool _isQRCodeFlush;
        private bool _isAlipayShow;
        private bool _isWechatShow;

        public double _titleHeight => TSResourceResetHelper.TitleHeight;

        public CornerRadius MaskCornerRadius => TSResourceResetHelper.WinCornerRadius;

        public string PaymentMethodsText
        {
            get => _paymentMethodsText;
            set
            {
                _paymentMethodsText = value;
                OnPropertyChanged("PaymentMethodsText");
            }
        }

        public string ToBePaidPrice
        {
            get => _toBePaidPrice;
            set
            {
                _toBePaidPrice = value;
                OnPropertyChanged("ToBePaidPrice");
            }
        }

        public byte[] ImageQRCode
        {
            get => _imageQRCode;
            set
            {
                _imageQRCode = value;
                OnPropertyChanged("ImageQRCode");
            }
        }

        public string BuyProductName
        {
            get => _buyProductName;
            set
            {
                _buyProductName = value;
                OnPropertyChanged("BuyProductName");
            }
        }

        public bool IsWinMaskShow
        {
            get => _isWinMaskShow;
            set
            {
                _isWinMaskShow = value;
                OnPropertyChanged("IsWinMaskShow");
            }
        }

        public bool IsQRCodeMaskShow
        {
            get => _isQRCodeMaskShow;
            set
            {
                _isQRCodeMaskShow = value;
                OnPropertyChanged("IsQRCodeMaskShow");
            }
        }

        public bool IsQRCodeFlush
        {
            get => _isQRCodeFlush;
            set
            {
                _isQRCodeFlush = value;
                OnPropertyChanged("IsQRCodeFlush");
            }
        }

        public bool IsAlipayShow
        {
            get => _isAlipayShow;
            set
            {
                _isAlipayShow = value;
                OnPropertyChanged("IsAlipayShow");
            }
        }

        public bool IsWechatShow
        {
            get => _isWechatShow;
            set
            {
                _isWechatShow = value;
                OnPropertyChanged("IsWechatShow");
            }
        }

        public ToastType CurrentModeType
        {
            get => _currentModeType;
            set
            {
                _currentModeType = value;
                OnPropertyChanged("CurrentModeType");
            }
        }

        public BuyProductComboPayViewModel(ShoppingCart data,List<PaymentMethod> payment, Window window)
        {
            // Sets the default text on the backing field without change notification.
            // GetPaymentMethodsText replaces it only when exactly one of the two method types is
            // offered.
            _paymentMethodsText = Application.Current.TryFindResource("BuyProduct_AliPayOrWeChatPay").ToString();
            _thisWin = window;
            InitPayPageData(data, payment);
        }

        public RelayCommand<Window> WinClose => new RelayCommand<Window>(delegate (Window p)
        {
            // A stop flag still false means no success, failure or expiry has ended the order, so
            // closing is reported as a failed payment before the watchers are stopped.
            if (!_isStopFlag)
            {
                GAHelpers.GAPayFailedReason("");
            }
            DestroyTimerResource();
            GAHelpers.GACloseBuyDialog("CloseButtonClicking");
            p.Close();
        });

        public RelayCommand WinFeedBack => new RelayCommand(delegate
        {
            TSChinesePurchaseInitHelper.FeedBack();
        });

        public RelayCommand QRCodeFlushBtn => new RelayCommand(delegate
        {
            GAHelpers.GARefreshQRCode();
            QRCodeFlushRetry();
        });

        public RelayCommand CloseToast => new RelayCommand(delegate
        {
            CurrentModeType = ToastType.None;
        });

        public RelayCommand RefreshPayMes => new RelayCommand(delegate
        {
            // Runs the same retry as QRCodeFlushBtn, but without sending the refresh analytics
            // event.
            AidedBase.LogProt?.Info("没有重试权限");
            QRCodeFlushRetry();
        });

        public RelayCommand<Window> ReturnComboView => new RelayCommand<Window>(delegate (Window p)
        {
            try
            {
                AidedBase.LogProt?.Info("点击返回按钮");
                // Masks the window while the confirmation dialog is open; cancelling removes the
                // mask, and confirming closes the window instead.
                IsWinMaskShow = true;
                if (TSChinesePurchaseBaseHelper.ShowMassageDialog(p, "BuyProduct_ReturnTips"))
                {
                    if (!_isStopFlag)
                    {
                        GAHelpers.GAPayFailedReason("");
                    }
                    GAHelpers.GAReturnButtonClicks("ClickReturnToProductSet");
                    DestroyTimerResource();
                    p.Close();
                    // Resets the shared parameter dictionary to an empty one before the
                    // product-selection dialog is shown again.
                    AidedBase.OldParamenter = new Dictionary<string, string>();
                    TSChinesePurchaseBaseHelper.ShowPurchaseDialog();
                }
                else
                {
                    GAHelpers.GAReturnButtonClicks("CancelReturnToProductSet");
                    IsWinMaskShow = false;
                }
            }
            catch (Exception ex)
            {
                AidedBase.LogProt?.Error("ReturnPageButtonError", ex);
            }
        });

        public void InitPayPageData(ShoppingCart data,List<PaymentMethod> payment)
        {
            try
            {
                AidedBase.LogProt?.Info($"显示的page:{_thisWin}");
                _orderToken = "";
                ToBePaidPrice = data.Amount;
                BuyProductName = data.GoodsName;
                ImageQRCode = CreateQRCodeBtye(data.Body);
                _orderToken = data.Token;
                GetPaymentMethodsText(payment);

                // Type 2 turns on the Alipay icon and type 1 the WeChat icon; other types are
                // ignored, and both icons can be on.
                foreach (var item in payment)
                {
                    if (item.Type == 2)
                    {
                        IsAlipayShow = true;
                    }
                    if (item.Type == 1)
                    {
                        IsWechatShow = true;
                    }
                }
                AidedBase.LogProt?.Info("开始加载支付页面");
                // Polling starts before the expiry timer, and both keep running until
                // DestroyTimerResource stops them.
                PollingOrderInformation();
                QRCodeOverdueThread();
                AidedBase.LogProt?.Info("加载支付页面完成");
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error("加载订单详情页面失败：", e);
            }
        }

        /// <summary>
        /// Refresh path: unlike InitPayPageData it leaves the payment icons and text alone, swaps
        /// only the order data, then restarts polling and the timer. QRCodeFlushRetry runs
        /// DestroyTimerResource before calling it.
        /// </summary>
        public void InitPayPageDataRetry(ShoppingCart data)
        {
            try
            {
                ToBePaidPrice = data.Amount;
                BuyProductName = data.GoodsName;
                ImageQRCode = CreateQRCodeBtye(data.Body);
                _orderToken = data.Token;

                PollingOrderInformation();
                QRCodeOverdueThread();
                AidedBase.LogProt?.Info("重试加载二维码完成");
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error("重试加载二维码图片失败", e);
            }
        }

        /// <summary>
        /// Takes the text after the first "base64," marker and decodes it. For
        /// "data:image/png;base64,AAAA" the marker sits at index 15, so decoding starts at 22 with
        /// "AAAA". Null or empty input, or text that is not valid base64, yields an empty array
        /// rather than an exception.
        /// </summary>
        private byte[] CreateQRCodeBtye(string body)
        {
            int startIndex;
            byte[] byteBarcode;
            try
            {
                if (string.IsNullOrEmpty(body))
                {
                    byteBarcode = new byte[0];
                }
                else
                {
                    // When the marker is absent IndexOf returns -1, so startIndex becomes 6 and
                    // decoding starts at the seventh character.
                    startIndex = body.IndexOf("base64,") + 7;
                    byteBarcode = Convert.FromBase64String(body.Substring(startIndex, body.Length - startIndex));
                }
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error("CreateQRCodeBtyeError", e);
                byteBarcode = new byte[0];
            }
            return byteBarcode;
        }

        private void QRCodeOverdueThread()
        {
            try
            {
                _dateTime = DateTime.Now;
                _flushQRCodeTimer = new System.Timers.Timer();
                // 300000 ms is five minutes, the lifetime given to each QR code.
                _flushQRCodeTimer.Interval = 300000;
                // AutoReset is on, but the handler calls DestroyTimerResource, which stops this
                // timer, so it fires once per QR code.
                _flushQRCodeTimer.AutoReset = true;
                // Elapsed is raised on a thread-pool thread, not the UI thread.
                _flushQRCodeTimer.Elapsed += delegate (object s, ElapsedEventArgs e)
                {
                    AidedBase.LogProt?.Info("二维码已超时");
                    GAHelpers.GAPaymentTimeOut();
                    // A toast that is already showing is not replaced by the delay notice.
                    if (CurrentModeType == ToastType.None)
                    {
                        CurrentModeType = ToastType.PayDelayFeedBack;
                    }
                    // The QR mask stays up until a successful refresh clears it.
                    IsQRCodeMaskShow = true;
                    DestroyTimerResource();
                };
                _flushQRCodeTimer.Enabled = true;
                _flushQRCodeTimer.Start();
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error("开启5分钟定时器失败", e);
            }
        }

        public void QRCodeFlushRetry()
        {
            try
            {
                CurrentModeType = ToastType.None;
                var time = DateTime.Now;
                IsQRCodeFlush = true;
                // The new order is requested on a worker thread, so the UI keeps showing the
                // refreshing state meanwhile.
                Task.Run(delegate
                {
                    // Asks the combo server for a new order; on success the new cart is read from
                    // its static _shoppingCart.
                    if (BuyProductcComboServer.GetInstance(new Combo(), "", "", "", isflush: false)._isBuyComboSuccess)
                    {
                        Application.Current.Dispatcher.Invoke(delegate
                        {
                            GAHelpers.GAReloadQRCodeTime(time);
                            // Stopping first ends the old timer and flags the old poll loop. The
                            // retry then starts a new run, and its new number makes the old loop
                            // exit even after the flag is cleared again.
                            DestroyTimerResource();
                            InitPayPageDataRetry(BuyProductcComboServer._shoppingCart);
                            IsQRCodeMaskShow = false;
                            IsQRCodeFlush = false;
                        });
                    }
                    else
                    {
                        // On failure the refresh toast offers another try, and the QR mask is left
                        // as it was.
                        CurrentModeType = ToastType.Refresh;
                        IsQRCodeFlush = false;
                    }
                });
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error("点击刷新二维码按钮重试加载页面失败", e);
            }
        }

        /// <summary>
        /// 用于轮询订单信息
        /// </summary>
        public void PollingOrderInformation()
        {
            try
            {
                AidedBase.LogProt?.Info("开始轮询订单信息");
                // A new stopwatch and a cleared stop flag are set for each polling run; they are
                // fields shared with DestroyTimerResource, which stops both. Each run also takes
                // its own number, so a loop that a newer run has replaced ends at its next check.
                _timeoutWatcher = new Stopwatch();
                _timeoutWatcher.Start();
                _isStopFlag = false;
                int run = ++_pollingRun;
                Task.Factory.StartNew(delegate
                {
                    string text;
                    while (true)
                    {
                        // Elapsed.Minutes is only the minutes component, so this ends the loop
                        // once at least six whole minutes have passed, within the first hour.
                        if (_timeoutWatcher.Elapsed.Minutes > 5)
                        {
                            return;
                        }
                        // With an empty token the loop goes round again at once, without the
                        // five-second sleep.
                        if (string.IsNullOrEmpty(_orderToken))
                        {
                            AidedBase.LogProt?.Info("订单Token为空");
                            continue;
                        }
                        // Five-second interval between status queries. The flags are checked after
                        // the sleep and after each query, so a stopped or replaced run does not
                        // act on a late answer.
                        Thread.Sleep(5000);
                        if (_isStopFlag || run != _pollingRun)
                        {
                            return;
                        }
                        text = PayYesOrderDetailSever.GetInstance(_orderToken).StatusCode;
                        if (_isStopFlag || run != _pollingRun)
                        {
                            return;
                        }
                        // A timeout status is shown as a network-error toast and polling
                        // continues; the next non-timeout answer clears that toast.
                        if (text == "EmbeddedOrderPayTimeout")
                        {
                            CurrentModeType = ToastType.InternetError;
                            continue;
                        }
                        if (CurrentModeType == ToastType.InternetError)
                        {
                            CurrentModeType = ToastType.None;
                        }
                        // A failure answer is confirmed by one more query before it is acted on;
                        // if the second answer differs, the checks below handle it instead.
                        if (text == "EmbeddedOrderPayFailed")
                        {
                            if (_isStopFlag || run != _pollingRun)
                            {
                                return;
                            }
                            text = PayYesOrderDetailSever.GetInstance(_orderToken).StatusCode;
                            if (_isStopFlag || run != _pollingRun)
                            {
                                return;
                            }
                        }
                        if (text == "EmbeddedOrderPayFailed")
                        {
                            // After a confirmed failure, DestroyTimerResource raises the stop
                            // flag, so the loop polls again and then returns at the check after
                            // its next sleep.
                            CurrentModeType = ToastType.OrderFailedFeedBack;
                            DestroyTimerResource();
                        }
                        // Success needs both the success status and non-null order details from
                        // the service; anything else polls again.
                        if (text != "EmbeddedOrderPaySucc" || PayYesOrderDetailSever.OrderInformation == null)
                        {
                            continue;
                        }
                        AidedBase.LogProt?.Info("获取到最终支付状态" + PayYesOrderDetailSever.OrderInformation?.CustomOid);
                        GAHelpers.GAPaymentSuccessful();
                        GAHelpers.GAPayGoodsInfo(AidedBase.HttpComboGA);
                        // PlatformType 1 is reported as Alipay, and any other value as WeChat.
                        bool isAlipay = PayYesOrderDetailSever.OrderInformation != null && PayYesOrderDetailSever.OrderInformation.PlatformType == 1;
                        GAHelpers.GAPaymentMethodOfSuc(isAlipay ? "AliPayScanCodePay" : "WeChatScanCodePay");
                        GAHelpers.GAPaySucTime(_dateTime);
                        DestroyTimerResource();
                        // Closing the window and opening the order-information dialog run on the
                        // UI thread. Invoke blocks this loop until they finish, and the stop flag
                        // then ends the loop at its next check.
                        Application.Current.Dispatcher.Invoke(delegate
                        {
                            _thisWin?.Close();
                            TSChinesePurchaseBaseHelper.ShowPayOrderInformationDialog(PayYesOrderDetailSever.OrderInformation);
                        });
                    }
                });
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Info("轮询订单信息中出错：" + e.Message);
            }
        }

        /// <summary>
        /// 用于关闭定时器资源
        /// </summary>
        public void DestroyTimerResource()
        {
            try
            {
                AidedBase.LogProt?.Info("开始销毁计时器资源");
                // Only sets the flag; a running poll loop notices it after its current sleep or
                // query, not immediately.
                _isStopFlag = true;
                _flushQRCodeTimer?.Stop();
                _timeoutWatcher?.Stop();
            }
            catch (Exception e)
            {
                AidedBase.LogProt?.Error("销毁计时器资源出错：", e);
            }
        }

        public void GetPaymentMethodsText(List<PaymentMethod> payment)
        {
            // An empty list returns early and keeps the current text. With both or neither of
            // types 2 and 1 the text is also left unchanged, so only a single-method list switches
            // to the one-method wording.
            if (payment.Count() < 1)
            {
                return;
            }
            bool hasAlipay = false;
            bool hasWechat = false;
            foreach (var item in payment)
            {
                if (item.Type == 2)
                {
                    hasAlipay = true;
                }
                if (item.Type == 1)
                {
                    hasWechat = true;
                }
            }
            if (hasAlipay && !hasWechat)
            {
                PaymentMethodsText = Application.Current.TryFindResource("BuyProduct_OnlyAliPay").ToString();
            }
            if (!hasAlipay && hasWechat)
            {
                PaymentMethodsText = Application.Current.TryFindResource("BuyProduct_OnlyWeChat").ToString();
            }
        }
    }
}
