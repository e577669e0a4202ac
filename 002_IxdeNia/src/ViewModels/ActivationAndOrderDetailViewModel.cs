/*
 * Shows one order's details in a dialog and tries to activate the software with that order's email
 * and registration code on a separate thread. The constructor copies the order's first item into
 * bindable properties and then starts the first activation attempt. The views follow progress
 * through ActivationModeType (Loading, Succes, Failed) and CurrentModeType, each raising
 * OnPropertyChanged. One activationThread field is shared by all of this: retry, close and jump
 * each abort the current thread before going on. The copy command builds its text with CopyContent
 * and shows a notice for two seconds.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using CYSAREX.Base;
using IxdeNia.Helpers;
using IxdeNia.Helpers.Context;
using IxdeNia.Models;
using IxdeNia.Services;

namespace IxdeNia.ViewModels
{
    /// <summary>
    /// 激活与订单详细信息
    /// </summary>
    public class ActivationAndOrderDetailViewModel : ContextBase
    {
        #region  资源属性
        /// <summary>
        /// 资源标题栏的高度
        /// </summary>
        public double _titleHeight => TSResourceResetHelper.TitleHeight;
        #endregion

        /// <summary>
        /// 激活注册线程
        /// </summary>
        Thread activationThread;

        /// <summary>
        /// 当前是Toast模式还是正常模式
        /// </summary>
        ToastType _currentModeType;

        /// <summary>
        /// Current activation state shown by the view. ActivationFailedRetry sets it to Loading on
        /// the calling thread, and the activation threads set it to Succes or Failed.
        /// </summary>
        ActivationType _activationModeType;

        /// <summary>
        /// 是否显示复制成功时的信息
        /// </summary>
        bool _isCopySuccesMes = false;

        #region  订单详细信息属性
        /// <summary>
        /// CustomOic
        /// </summary>
        string _customOid;
        /// <summary>
        /// 商品名称
        /// </summary>
        string _goodsName;
        /// <summary>
        /// 数量
        /// </summary>
        int _quantity;
        /// <summary>
        /// 手机
        /// </summary>
        string _phone;
        /// <summary>
        /// 金额
        /// </summary>
        string _amount;
        /// <summary>
        /// 邮箱
        /// </summary>
        string _email;
        /// <summary>
        /// Registration code of the order's first item. It goes with the email to
        /// IEmailAndCodeRegister and to the register window.
        /// </summary>
        string _regCode;
        #endregion

        /// <summary>
        /// Creating this object starts activation: InitOrderDetail fills the bound fields and then
        /// starts the first activation thread.
        /// </summary>
        public ActivationAndOrderDetailViewModel(OrderInformation order)
        {
            InitOrderDetail(order);
        }

        #region 属性
        /// <summary>
        /// Toast or Card
        /// </summary>
        public ToastType CurrentModeType
        {
            get => _currentModeType;
            // Each setter here raises OnPropertyChanged with its own property name so bound views
            // refresh. Several setters are also called from activation threads and from a Task,
            // not only from the UI thread.
            set
            {
                _currentModeType = value;
                OnPropertyChanged(nameof(CurrentModeType));
            }
        }

        /// <summary>
        /// 激活模式：Loading。。。，或者是激活失败，或者是激活成功
        /// </summary>
        public ActivationType ActivationModeType
        {
            get => _activationModeType;
            set
            {
                this._activationModeType = value;
                OnPropertyChanged(nameof(ActivationModeType));
            }
        }

        /// <summary>
        /// 复制成功或失败提示
        /// </summary>
        public bool IsCopySuccesMes
        {
            get => _isCopySuccesMes;
            set
            {
                _isCopySuccesMes = value;
                OnPropertyChanged(nameof(IsCopySuccesMes));
            }
        }

        /// <summary>
        /// 订单号
        /// </summary>
        public string CustomOid
        {
            get => _customOid;
            set
            {
                _customOid = value;
                OnPropertyChanged(nameof(CustomOid));
            }
        }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string GoodsName
        {
            get => _goodsName;
            set
            {
                _goodsName = value;
                OnPropertyChanged(nameof(GoodsName));
            }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public int Quantity
        {
            get => _quantity;
            set
            {
                _quantity = value;
                OnPropertyChanged(nameof(Quantity));
            }
        }

        /// <summary>
        /// 手机
        /// </summary>
        public string Phone
        {
            get => _phone;
            set
            {
                _phone = value;
                OnPropertyChanged(nameof(Phone));
            }
        }

        /// <summary>
        /// 金额
        /// </summary>
        public string Amount
        {
            get => _amount;
            set
            {
                _amount = value;
                OnPropertyChanged(nameof(Amount));
            }
        }

        /// <summary>
        /// 邮箱
        /// </summary>
        public string Email
        {
            get => _email;
            set
            {
                _email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        /// <summary>
        /// 注册码
        /// </summary>
        public string RegCode
        {
            get => _regCode;
            set
            {
                _regCode = value;
                OnPropertyChanged(nameof(RegCode));
            }
        }
        #endregion

        #region 命令
        /// <summary>
        /// 关闭弹窗
        /// </summary>
        public RelayCommand<Window> WinClose => new RelayCommand<Window>(p =>
        {
            // Records the dialog closing, tagged with AppConfig.AppPathSign, before aborting any
            // running activation thread and closing the window.
            GAHelpers.GACloseBuyDialog(AppConfig.AppPathSign);

            // 如果还在运行，那么关闭中断子线程
            if (activationThread != null) activationThread.Abort();

            //关闭注册界面
            p.Close();
        });

        /// <summary>
        /// 激活失败时点击后重试
        /// </summary>
        public RelayCommand ActivationFailedRetry => new RelayCommand(() =>
        {
            try
            {
                // The pattern 'is { } log' binds the logger only when it is non-null, so nothing
                // is logged without one.
                if (AidedBase.LogProt is { } log) log.Info($"{nameof(ActivationAndOrderDetailViewModel)}=>{nameof(ActivationFailedRetry)}");

                GAHelpers.GARegistAgainTimes();

                // The start time is taken on the calling thread. GAAutoRegistTime therefore
                // measures from the click, including thread start-up and the register call.
                DateTime timeRetry = DateTime.Now;

                // 如果还在运行，那么关闭中断子线程
                if (activationThread != null) activationThread.Abort();

                // Loading is set before the thread starts so the view shows progress at once. The
                // thread later replaces it with Succes or Failed.
                ActivationModeType = ActivationType.Loading;

                activationThread = new Thread(() =>
               {
                   // With no register interface the thread returns without setting any state, so
                   // the view stays on Loading.
                   if (AidedBase.RegistersPort == null)
                   {
                       AidedBase.LogProt?.Info($"{nameof(ActivationFailedRetry)} 注册接口为空");
                       return;
                   }

                   // 如果激活成功了，那么直接发走
                   if (AidedBase.RegistersPort.IEmailAndCodeRegister(Email, RegCode))
                   {
                       //添加统计时间
                       GAHelpers.GAAutoRegistTime(timeRetry);

                       // On success the toast is cleared with ToastType.None and the state becomes
                       // Succes; these sets run on the background thread.
                       CurrentModeType = ToastType.None;
                       ActivationModeType = ActivationType.Succes;
                       return;
                   }

                   AidedBase.LogProt?.Info($"{nameof(ActivationFailedRetry)} 激活失败");

                   // 提示激活失败
                   CurrentModeType = ToastType.Activation;
                   // Failure shows the activation toast together with the Failed state, so the
                   // user can retry again.
                   ActivationModeType = ActivationType.Failed;
               });

                // The thread starts only after the field is assigned, so a later close, retry or
                // jump can find and abort it.
                activationThread.Start();
            }
            catch (System.Exception ex)
            {
                // Only exceptions from preparing or starting the thread land here. Exceptions
                // thrown inside the thread body are not caught by this block.
                GAHelpers.GAAutoRegisteFailedReason(nameof(ActivationRegisterLoad));
                AidedBase.LogProt?.Error(nameof(ActivationFailedRetry), ex);
            }
        });

        /// <summary>
        /// Copies the order summary to the clipboard and shows a copy notice. Like the other
        /// commands here, this getter builds a new RelayCommand on every read.
        /// </summary>
        public RelayCommand CopyOrderInformation => new RelayCommand(() =>
        {
            try
            {
                if (AidedBase.LogProt is { } log) log.Info($"{nameof(CopyOrderInformation)}");

                GAHelpers.GACopyButtonClicks();

                // 执行复制任务
                System.Windows.Forms.Clipboard.SetDataObject(CopyContent(), true, 3, 200);

                // Reached only if SetDataObject succeeded. It retries up to 3 times, 200 ms apart,
                // before throwing into the catch, so no notice appears after a failed copy.
                IsCopySuccesMes = true;

                Task.Run(() =>
                {
                    // Each click starts its own 2000 ms timer on a pool thread. A click at 0 ms
                    // and another at 1500 ms leave the first timer to hide the notice at 2000 ms,
                    // only 500 ms after the second click.
                    Thread.Sleep(2000);

                    IsCopySuccesMes = false;
                });
            }
            catch (Exception ex)
            {
                if (AidedBase.LogProt is { } log) log.Error($"{nameof(ActivationAndOrderDetailViewModel)}=>{nameof(ActivationRegisterLoad)}", ex);
            }
        });

        /// <summary>
        /// Records the click and the dialog close, aborts any running activation and closes this
        /// window. It then hands Email and RegCode to the register window so they are filled in
        /// there.
        /// </summary>
        public RelayCommand<Window> JumpRegisterPage => new RelayCommand<Window>(p =>
        {
            // 统计点击
            GAHelpers.GAActivateClicks();
            GAHelpers.GACloseBuyDialog(AppConfig.AppPathSign);

            // 如果还在运行，那么关闭中断子线程
            if (activationThread != null) activationThread.Abort();

            p.Close();

            // 将邮箱和注册码填入注册界面
            if (AidedBase.RegistersPort != null)
            {
                // When no register interface is set the dialog is still closed, but nothing is
                // filled in.
                AidedBase.RegistersPort.SetEmailAndCodeOnRegisterWin(Email, RegCode);
            }
        });
        #endregion

        #region 公共方法
        /// <summary>
        /// 初始化有序的详细信息
        /// </summary>
        /// <param name="order"></param>
        public void InitOrderDetail(OrderInformation order)
        {
            try
            {
                AidedBase.LogProt?.Info($"{nameof(ActivationAndOrderDetailViewModel)} => {nameof(InitOrderDetail)}");

                // Only the first entry of Items is used. With null or empty Items, first stays
                // null: goods name and code become null, quantity 0 and amount "".
                ItemPro first = null;
                // 编号
                CustomOid = order.CustomOid;
                if (order.Items is { } orderList)
                {
                    first = orderList.FirstOrDefault();
                }
                GoodsName = first?.GoodsName;
                Quantity = first?.Quantity ?? 0;
                Phone = order.Phone;
                // 邮箱
                Email = order.Email;
                RegCode = first?.RegCode;
                // For example, an item amount of 12.5 gives "12.5￥", and a missing item gives ""
                // because the whole ?. chain yields null.
                Amount = CurrencyType(first?.Currency, first?.Amount.ToString());

                AidedBase.LogProt?.Info($"{nameof(ActivationAndOrderDetailViewModel)} => {nameof(InitOrderDetail)} 开始激活");

                // 判断当前用户是否已经注册过，如果激活成功，那么直接跳去主页，如果没激活或者激活失败，那么就去激活
                ActivationRegisterLoad(Email, RegCode);
            }
            catch (System.Exception ex)
            {
                // A failure here is only logged. Fields set before the failure keep their values,
                // and activation may not have started.
                AidedBase.LogProt?.Error($"{nameof(ActivationAndOrderDetailViewModel)} => {nameof(InitOrderDetail)}", ex);
            }
        }

        /// <summary>
        /// 转换对应的币种
        /// </summary>
        /// <param name="type"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        public string CurrencyType(string type, string amount)
        {
            // The result depends only on amount: "30" becomes "30￥" and null becomes "".
            if (amount is { })
            {
                return amount + "￥";
            }

            return "";
        }

        /// <summary>
        /// 激活注册加载
        /// </summary>
        /// <param name="email"></param>
        /// <param name="code"></param>
        public void ActivationRegisterLoad(string email, string code)
        {
            try
            {
                if (AidedBase.LogProt is { } log) log.Info($"{nameof(ActivationAndOrderDetailViewModel)}=>{nameof(ActivationRegisterLoad)} 自动注册了");

                // Taken before the thread starts; GAAutoRegistTime later reports the time from
                // here to success.
                DateTime time = DateTime.Now;

                // 如果还在运行，那么关闭中断子线程
                if (activationThread != null) activationThread.Abort();

                // Any earlier attempt was aborted just above. Reassigning the field lets close,
                // retry and jump reach this attempt.
                activationThread = new Thread(new ThreadStart(() =>
                {
                    // reP holds the register interface read once at this point.
                    if (AidedBase.RegistersPort is { } reP)
                    {
                        // 如果激活成功了，那么直接发走
                        if (reP.IEmailAndCodeRegister(email, code))
                        {
                            // 静默统计
                            GAHelpers.GAAutoRegisteResultSuc();
                            //添加统计时间
                            GAHelpers.GAAutoRegistTime(time);

                            // 通知注册成功
                            TSChinesePurchaseInitHelper.UserRegisterSucces();

                            // 提示当前激活成功
                            ActivationModeType = ActivationType.Succes;
                            // On the first successful call the method reports the result and
                            // timing, calls UserRegisterSucces, sets Succes and leaves the thread.
                            return;
                        }

                        // 再次确认是否已经激活
                        if (AidedBase.RegistersPort.IEmailAndCodeRegister(email, code))
                        {
                            // 静默统计
                            GAHelpers.GAAutoRegisteResultSuc();
                            //添加统计时间
                            GAHelpers.GAAutoRegistTime(time);

                            // This is a second call with the same email and code. A success here
                            // reports the same statistics and sets Succes but does not call
                            // UserRegisterSucces.
                            ActivationModeType = ActivationType.Succes;
                            return;
                        }

                        // 统计
                        GAHelpers.GAAutoRegisteFailedReason("failed");
                        // Both calls returned false, so "failed" is recorded and the state becomes
                        // Failed, which the view can answer with ActivationFailedRetry.
                        AidedBase.LogProt?.Info($"{nameof(ActivationAndOrderDetailViewModel)}=>{nameof(ActivationRegisterLoad)} 激活失败");

                        // 提示激活失败
                        ActivationModeType = ActivationType.Failed;
                    }
                    else
                    {
                        // Without a register interface no state is set, so ActivationModeType
                        // keeps its previous value.
                        AidedBase.LogProt?.Info($"{nameof(ActivationAndOrderDetailViewModel)}=>{nameof(ActivationRegisterLoad)} 注册接口为空");
                    }
                }));
                // A Thread created this way is a foreground thread, because IsBackground defaults
                // to false.
                activationThread.Start();
            }
            catch(Exception ex)
            {
                // Catches only errors from creating or starting the thread, not failures of the
                // activation itself.
                GAHelpers.GAAutoRegisteFailedReason(nameof(ActivationRegisterLoad));
                AidedBase.LogProt?.Error($"{nameof(ActivationAndOrderDetailViewModel)}=>{nameof(ActivationRegisterLoad)}", ex);
            }
        }

        /// <summary>
        /// 复制剪切板内容
        /// </summary>
        /// <returns></returns>
        public string CopyContent()
        {
            // Writes one labelled line, ending in "\r\n", per non-empty field in a fixed order.
            // For example, an order number "A1" and a quantity of 2 with the rest empty give two
            // lines.
            string content = "";
            if (!string.IsNullOrEmpty(CustomOid))
                content += $"淘宝订单编号：{CustomOid}\r\n";
            if (!string.IsNullOrEmpty(GoodsName))
                content += $"店铺宝贝：{GoodsName}\r\n";
            // Quantity.ToString() is never empty, so the quantity line is always written, even for
            // 0.
            if (!string.IsNullOrEmpty(Quantity.ToString()))
                content += $"宝贝总数量：{Quantity}\r\n";
            if (!string.IsNullOrEmpty(Phone))
                content += $"下单人电话：{Phone}\r\n";
            if (!string.IsNullOrEmpty(Amount))
                content += $"实收款：{Amount}\r\n";
            if (!string.IsNullOrEmpty(Email))
                content += $"软件名称：{Email}\r\n";
            if (!string.IsNullOrEmpty(RegCode))
                content += $"注册码：{RegCode}\r\n";

            // The text goes to CopyOrderInformation, which places it on the clipboard.
            return content;
        }
        #endregion
    }
}
