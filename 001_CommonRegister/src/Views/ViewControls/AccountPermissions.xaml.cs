/*
 * Shows the product permissions of the signed-in account and offers a buy-again button. Becoming
 * visible runs Refresh, which records a page event. If user info exists, Refresh then requests
 * permissions with the access token from the view model taken from
 * NewRegisterBuyHelper.AccountInfoViewModel. When the GetPermissions operation ends,
 * OnViewProcessEnded binds the view model's PermissionsData to the list and records a network or
 * data error. The buy-again button only forwards to CommonUrlAction.
 */
using CommonRegister.Enums;
using CommonRegister.Helpers;
using CommonRegister.Models;
using CommonRegister.Models.HttpJsons;
using CommonRegister.ViewModels.NewRegister;
using System.Windows;
using System.Windows.Controls;

namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// AccountPermissions.xaml 的交互逻辑
    /// </summary>
    public partial class AccountPermissions : ViewControlBase
    {

        private AccountInfoViewModel vm;

        public AccountPermissions()
        {
            InitializeComponent();
            vm = NewRegisterBuyHelper.AccountInfoViewModel;
            // Refresh runs on each change to visible, so the permissions are requested again
            // whenever the control is shown.
            IsVisibleChanged += (s, e) => { if (IsVisible) Refresh(); };
        }

        private void Refresh()
        {
            CommonUrlAction.OnGACollect(CommonUrlAction.PAGE_URL_ACOUNTCENTER, CommonUrlAction.PageAction_Permissions, "");

            // When no user is known, nothing is requested, and the list keeps whatever was last
            // bound.
            if (NewRegisterBuyHelper.UserInfo != null)
            {
                string token = NewRegisterBuyHelper.UserInfo.access_token;
                CommonUrlAction.OnGACollect(CommonUrlAction.PAGE_URL_ACOUNTCENTER, CommonUrlAction.PageAction_Permissions_UnlogonBrowser, "");
                vm.GetAccountPermissions(token);
            }

        }

        /// <summary>
        /// Only the GetPermissions result is handled here. The list is reloaded before the result
        /// is reported. A Net result type is reported as a network error and any other failure as a
        /// data error; a success is not reported.
        /// </summary>
        internal override void OnViewProcessEnded(EnumCommonRegisterOperateType operatetype, ViewDataBase viewData)
        {
            base.OnViewProcessEnded(operatetype, viewData);
            if (operatetype == EnumCommonRegisterOperateType.GetPermissions)
            {
                // ctlNoData is enabled here, but its visibility is never set in this control,
                // unlike in the orders view.
                this.ctlNoData.IsEnabled = true;
                this.LoadData();
                if (viewData.ResultType == EnumResultType.Net)
                {
                    CommonUrlAction.OnGACollect(CommonUrlAction.PAGE_URL_ACOUNTCENTER, CommonUrlAction.PageAction_Permissions_OperateResult, CommonUrlAction.OperateResult_NetError);

                }
                else if (viewData.ResultType != EnumResultType.Success)
                {
                    CommonUrlAction.OnGACollect(CommonUrlAction.PAGE_URL_ACOUNTCENTER, CommonUrlAction.PageAction_Permissions_OperateResult, CommonUrlAction.OperateResult_DataError);
                }

            }

        }

        private void LoadData()
        {
            // No ResultValue check is made here. The list depends only on PermissionsData, so a
            // fetch that leaves it null or empty clears the list.
            ProductPermission[] vdata = this.vm.ViewData.PermissionsData;

            if (vdata == null)
            {
                this.ic.ItemsSource = null;
                return;
            }

            if (vdata.Length == 0)
            {
                this.ic.ItemsSource = null;
                return;
            }

            this.ic.ItemsSource = vdata;

        }


        /// <summary>
        /// 再购，自然是购卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_BuyAgain_Click(object sender, RoutedEventArgs e)
        {
            // Passes AccountCenter as the buy type; nothing on this control changes after the
            // click.
            CommonUrlAction.OnOfficalBuyProduct(EnumBuyType.AccountCenter);
        }
    }
}
