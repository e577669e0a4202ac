/*
 * Shows the signed-on user's account details. On load it selects the account tab, hides the parent
 * window's close option and binds the info grid to the shared logon view data. It then starts the
 * auth, orders and permissions requests through view models held on NewRegisterBuyHelper. When the
 * GetAuth step ends, OnViewProcessEnded hides the loading overlay and reports success or failure.
 * Button and tab handlers report events through OnGACollect, and the buttons hand off to the logon
 * or purchase flows.
 */
using CommonRegister.Enums;
using CommonRegister.Helpers;
using CommonRegister.Models;
using CommonRegister.Models.HttpJsons;
using CommonRegister.ViewModels.NewRegister;
using CommonRegister.Views.ViewControls;
using System.Windows;
using CommonRegister.ViewModels;

namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// AccountView.xaml 的交互逻辑
    /// </summary>
    public partial class AccountView
    {
        public AccountView()
        {
            InitializeComponent();
        }

        protected override void OnViewLoad()
        {
            base.OnViewLoad();
            this.radAccount.IsChecked = true;
            this.ParentWindow.ShowCloseWindow = false;

            // The grid binds to the shared ViewData object rather than a copy, so whatever the
            // logon view model fills in is what this grid shows.
            gdinfo.DataContext = NewRegisterBuyHelper.LogonViewModel.ViewData;
            this.GetAccountInfos();
            // The banner shows when either the test or the stage flag is set.
            if (NewRegisterBuyHelper.IsTestEnv || NewRegisterBuyHelper.IsStageEnv) {
                this.tb_testenv.Visibility = Visibility.Visible;
            }

            CommonRegister.Helpers.CommonUrlAction.OnGACollect("StLk", "ML", "");
        }

        protected override void OnviewUnloaded()
        {
            base.OnviewUnloaded();
            CommonRegister.Helpers.CommonUrlAction.OnGACollect("StLk", "ClUWMl", "");
        }

        #region behavior

        /// <summary>
        /// One token value is read and passed to all three requests, in this order: auth, then
        /// orders, then permissions.
        /// </summary>
        internal void GetAccountInfos()
        {
            string token = null;

            // FormatInfos runs before the token is read, so it runs even when no user is signed
            // on and reading the token throws before any request is sent.
            NewRegisterBuyHelper.LogonViewModel.FormatInfos();
            token = NewRegisterBuyHelper.UserInfo.access_token;
            CommonRegister.Helpers.CommonUrlAction.OnGACollect("StLk","FC","");

            LogonViewModel logon = NewRegisterBuyHelper.LogonViewModel;
            logon.GetAuth(token);
            CommonRegister.Helpers.CommonUrlAction.OnGACollect("M_AC","Tes","");

            AccountInfoViewModel model = NewRegisterBuyHelper.AccountInfoViewModel;
            model.GetAccountOrders(token);

            CommonRegister.Helpers.CommonUrlAction.OnGACollect("M_AC","Ac","");
            model.GetAccountPermissions(token);
        }

        #endregion

        #region event

        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            CloseParentWindow();
        }

        private void Button_ChangeAccount_Click(object sender, RoutedEventArgs e)
        {
            CommonRegister.Helpers.CommonUrlAction.OnGACollect("StLk","ChgAcc","");
            // Reopens the logon view without closing this one.
            NewRegisterBuyHelper.ShowLogonView();
        }

        private void Button_Buy_Click(object sender, RoutedEventArgs e)
        {
            CommonRegister.Helpers.CommonUrlAction.OnGACollect("StLk","BuNo","");
            // The purchase is started with AccountCenter as its buy type.
            CommonUrlAction.OnOfficalBuyProduct(EnumBuyType.AccountCenter);
        }

        /// <summary>
        /// Only GetAuth is handled here; other operation types get just the base handling.
        /// </summary>
        internal override void OnViewProcessEnded(EnumCommonRegisterOperateType operatetype, ViewDataBase viewData)
        {
            base.OnViewProcessEnded(operatetype, viewData);
            switch (operatetype)
            {
                case EnumCommonRegisterOperateType.GetAuth:
                    // The overlay is hidden on both success and failure, so it does not stay up
                    // once auth ends.
                    this.gridLoading.Visibility = Visibility.Collapsed;
                    // Any ResultType other than Right is reported as a failure.
                    if (viewData.ResultType != EnumResultType.Right)
                    {
                        CommonRegister.Helpers.CommonUrlAction.OnGACollect("StLk", "Ath", "E_Ath");
                    }
                    else {
                        CommonRegister.Helpers.CommonUrlAction.OnGACollect("StLk", "Ath", "S_Ath");
                    }
                    break;
            }
        }
        #endregion


        /// <summary>
        /// Each tab's Checked handler only reports an event and changes no data.
        /// </summary>
        private void RadAccount_Checked(object sender, RoutedEventArgs e)
        {
            CommonRegister.Helpers.CommonUrlAction.OnGACollect("StLk", "A_Acc", "");
        }

        private void RadPermite_Checked(object sender, RoutedEventArgs e)
        {
            CommonRegister.Helpers.CommonUrlAction.OnGACollect("M_AC","Perm","");
        }

        private void RadOrder_Checked(object sender, RoutedEventArgs e)
        {
            CommonRegister.Helpers.CommonUrlAction.OnGACollect("M_AC", "Order", "");
        }
    }
}
