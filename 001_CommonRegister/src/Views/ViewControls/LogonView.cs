/*
 * Runs a WPF logon screen where the user enters an e-mail and a verification code, sends them to a
 * shared view model, and then shows the outcome. The e-mail/code constructor stores its values in
 * static fields, and OnViewLoad copies them into the text boxes. The register click locks the
 * inputs, records analytics events and starts LogonOnByEmail. OnViewShowResult unlocks the inputs
 * and then either shows an error, marks a field, opens a success panel or closes the window.
 */
using CommonRegister.Controls;
using CommonRegister.Enums;
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;
using CommonRegister.ViewModels.NewRegister;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// LogonView.xaml 的交互逻辑
    /// </summary>
    public partial class LogonView : ViewControlBase
    {
        #region 字段 

        LogonViewModel vm;

        /// <summary>
        /// 界面加载时是否是外界自动填充的数据
        /// </summary>
        bool _viewLoadAtAutoFill = false;

        /// <summary>
        /// These fields are static, so every LogonView instance shares them and they keep their
        /// values after a view is gone. The register click overwrites them with the trimmed input,
        /// so a later reload can refill the boxes with the last submitted values.
        /// </summary>
        static string _mail = string.Empty, _code = string.Empty;
        #endregion

        public LogonView()
        {
            InitializeComponent();
            // The view model comes from a shared static property, so every instance of this view
            // works on the same view model and its ViewData.
            vm = NewRegisterBuyHelper.LogonViewModel;
        }

        /// <summary>
        /// Opens with the given e-mail and code filled in.
        /// </summary>
        public LogonView(string mail, string code) : this()
        {
            // The values are not put into the text boxes here. OnViewLoad copies them into the
            // boxes and then clears the flag.
            _mail = mail;
            _code = code;
            _viewLoadAtAutoFill = true;
        }

        #region 重写方法 
        /// <summary>
        /// ViewControl已被加到visualtree 时，调用
        /// </summary>
        protected override void OnViewLoad()
        {
            base.OnViewLoad();

            NewRegisterBuyHelper.CurrentRegisterWin = this.ParentWindow;

            ParentWindow.ShowCloseWindow = true;
            // ResultValue is reset to 0 every time the view is added to the visual tree.
            vm.ViewData.ResultValue = 0;

            contentPrensent.Content = ResourceDictionaryHelper.LogonBanner;

            // If a logon is still running when the view is loaded again, the inputs stay locked
            // and the boxes are refilled from the static fields. Only OnViewShowResult unlocks
            // them.
            if (vm.ViewData.IsRunning)
            {
                _viewLoadAtAutoFill = true;
                EnableUI(false);
            }

            if (_viewLoadAtAutoFill)//邮箱自动填充时 验证码自动填充
            {
                txtEmail.Text = _mail;
                txtCode.Text = _code;
                // Clearing the flag means a later load with no running logon leaves the boxes
                // untouched.
                _viewLoadAtAutoFill = false;
            }

            CommonUrlAction.OnGACollect(CommonRegister.ViewModels.EnumGACategory.Logon.EnumToString(), ViewModels.EnumGAAction.ViewSources.EnumToString(), "");

            // The test-environment marker appears for both the test and the stage environment.
            if (CommonRegister.Helpers.NewRegisterBuyHelper.IsTestEnv || CommonRegister.Helpers.NewRegisterBuyHelper.IsStageEnv)//测试环境
                tb_testenv.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// 　ViewControl已被从VisualTree移除时，调用
        /// </summary>
        protected override void OnviewUnloaded()
        {
            base.OnviewUnloaded();

            CommonUrlAction.OnGACollect(CommonRegister.ViewModels.EnumGACategory.Logon.EnumToString(), ViewModels.EnumGAAction.ViewSourcesExit.EnumToString(), "");
        }

        #region 联系我们弹出界面
        void Contactus_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CommonUrlAction.OnSupport();
            CommonUrlAction.OnGACollect(CommonRegister.ViewModels.EnumGACategory.Logon.EnumToString(), ViewModels.EnumGAAction.ClickToCheck.EnumToString(), ViewModels.EnumGAName.Contactus.EnumToString());
        }
        #endregion

        #region 如何查询册数
        void ClickToCheck_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            CommonUrlAction.OnRegisterQuery();

            CommonUrlAction.OnGACollect(CommonRegister.ViewModels.EnumGACategory.Logon.EnumToString(), ViewModels.EnumGAAction.ClickToCheck.EnumToString(), ViewModels.EnumGAName.HowToCheckCount.EnumToString());
        }
        #endregion

        #region 购买Button_Click
        private void Btn_buy_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CommonUrlAction.OnOfficalBuyProduct(EnumBuyType.Logon);

            CommonUrlAction.OnGACollect(CommonRegister.ViewModels.EnumGACategory.Logon.EnumToString(), ViewModels.EnumGAAction.ClickBuyProduct.EnumToString(), "");
        }
        #endregion

        /// <summary>
        /// 注册
        /// </summary>
        private void Btn_register_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The inputs are locked before the request so a second submit cannot start while one
            // is pending.
            EnableUI(false);

            // The error marks and the tip text from the previous attempt are cleared before the
            // new attempt.
            CommonAttachedHelper.SetBoolValue(txtEmail, false);
            CommonAttachedHelper.SetBoolValue(txtCode, false);
            tbTips.Text = string.Empty;
            CommonRegister.Helpers.CommonUrlAction.OnGACollect(CommonRegister.ViewModels.EnumGACategory.Logon.EnumToString(), ViewModels.EnumGAAction.InputViewSources.EnumToString(), "");

            _code = txtCode.Text.Trim();

            // The old-code check runs first, so a code matching both checks records only the
            // old-code event. A code matching neither records no click event, but the logon still
            // goes ahead.
            if (CodeHelper.IsOldVertifyCode(_code))//老验证码正确时
            {
                CommonUrlAction.OnGACollect(ViewModels.EnumGACategory.Logon.EnumToString(), ViewModels.EnumGAAction.Click.EnumToString(), ViewModels.EnumGAName.Logon.EnumToString());
            }
            else if (CodeHelper.IsNewVertifyCode(_code))//新验证码正确时
            {
                CommonUrlAction.OnGACollect(CommonRegister.ViewModels.EnumGACategory.Logon.EnumToString(), ViewModels.EnumGAAction.Click.EnumToString(), ViewModels.EnumGAName.LogonNewCode.EnumToString());
            }

            CommonUrlAction.OnGACollect(CommonRegister.ViewModels.EnumGACategory.Register.EnumToString(), CommonRegister.ViewModels.EnumGAAction.EnterRegister.EnumToString(), CommonRegister.ViewModels.EnumGAName.LogonPageNext.EnumToString());

            _mail = txtEmail.Text.Trim();

            // No result comes back here. The inputs stay locked until OnViewShowResult runs.
            vm.LogonOnByEmail(_mail, _code);
        }

        #region 更改UI是否可用
        void EnableUI(bool isEnable)
        {
            txtEmail.IsEnabled = isEnable;

            txtCode.IsEnabled = isEnable;

            dpButtons.IsEnabled = isEnable;
        }
        #endregion

        #region 当操作完成时 ，显示界面
        internal override void OnViewShowResult(EnumResultType iresult, CommonRegister.Models.ViewDataBase operateResultInfo)
        {
            base.OnViewShowResult(iresult, operateResultInfo);

            EnableUI(true);

            // A refused logon shows its reason under the inputs.
            if (iresult != EnumResultType.Success)
            {
                // Each failure is mapped to a resource key. For example, Expired gives
                // RgCenter_OutDate. E-mail, code and verification failures all share
                // RgCenter_IllegalInfo, and any other non-success value falls through to
                // RgCenter_InternalError.
                tbTips.Text = ViewHelper.GetResource(iresult switch
                {
                    EnumResultType.NetworkError => "RgCenter_NetworkError",
                    EnumResultType.Expired => "RgCenter_OutDate",
                    EnumResultType.PCLimited => "RgCenter_BeyondDeviceLimit",
                    EnumResultType.EmailError or EnumResultType.VertifyCodeError or EnumResultType.VertifyFailed => "RgCenter_IllegalInfo",
                    _ => "RgCenter_InternalError"
                });
            }

            // Only code and e-mail errors move the focus and mark the field. Other failures show
            // just the tip text.
            if (iresult == EnumResultType.VertifyCodeError)
            {
                txtCode.Focus();
                CommonAttachedHelper.SetBoolValue(txtCode, true);
            }
            else if (iresult == EnumResultType.EmailError)
            {
                txtEmail.Focus();
                CommonAttachedHelper.SetBoolValue(txtEmail, true);
            }
            else if (iresult == EnumResultType.Success)
            {
                // On success there are two paths. One shows a panel bound to the shared ViewData,
                // whose OK button closes the window. The other closes the window at once and runs
                // the optional success action.
                if (ResourceDictionaryHelper.IsShowDefaultViewAtLogonSuccess)
                {
                    panelSuccess.Visibility = System.Windows.Visibility.Visible;
                    panelSuccess.DataContext = NewRegisterBuyHelper.LogonViewModel.ViewData;

                    CommonRegister.Helpers.CommonUrlAction.OnGACollect(CommonRegister.ViewModels.EnumGACategory.Logon.EnumToString(), ViewModels.EnumGAAction.LogonSucceed.EnumToString(), "");
                }
                else
                {
                    // The window is closed before the success action is invoked.
                    CloseParentWindow();

                    var action = ResourceDictionaryHelper.LogonSuccessAction;
                    if (action != null)
                        action.Invoke();
                }
            }
        }
        #endregion

        #region 登录成功界面 确认按钮操作
        private void Btn_registerOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            CloseParentWindow();
        }
        #endregion
        #endregion

        private void GridContent_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            var size = e.NewSize;
            // A zero new height is skipped here, so the banner follows the content grid only once
            // the grid has a real size.
            if (size.Height > 0)
                _gridContentBanner.Height = size.Height;
            if (this.gridContent.ActualHeight > 0)
            {
                _gridContentBanner.Height = e.NewSize.Height;
            }
        }

        private void GridContent_Loaded(object sender, RoutedEventArgs e)
        {
            // The work is queued at Loaded priority, so pending layout and render work at higher
            // priority runs first. That way ActualHeight holds the measured height when the banner
            // copies it.
            this.Dispatcher.Invoke(new Action(()=>{
                _gridContentBanner.Height = this.gridContent.ActualHeight;
            }), DispatcherPriority.Loaded);
        }
    }
}
