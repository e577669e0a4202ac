/*
 * Shows the signed-in account's product orders in a list. Each time the control becomes visible,
 * Refresh records a page event. When user info exists, Refresh then asks the view model to fetch
 * orders with the access token. The fetched data comes back through OnViewProcessEnded, which
 * rebuilds the list from the view model's ViewData through LoadData and then records the result
 * type. The view model is read from NewRegisterBuyHelper.AccountInfoViewModel, the same property
 * the permissions control reads.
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
    /// AccountOrders.xaml 的交互逻辑
    /// </summary>
    public partial class AccountOrders : ViewControlBase
    {
        private AccountInfoViewModel vm;

        public AccountOrders()
        {
            InitializeComponent();
            vm = NewRegisterBuyHelper.AccountInfoViewModel;
            // Only the change to visible triggers a reload, so every reopening fetches again;
            // hiding the control does nothing.
            IsVisibleChanged += (s, e) => { if (IsVisible) Refresh(); };
        }


        private void Refresh()
        {
            CommonUrlAction.OnGACollect(CommonUrlAction.PAGE_URL_ACOUNTCENTER, CommonUrlAction.PageAction_Orders, "");
            // Without user info, only the first page event is recorded and no request is made, so
            // the list keeps what it last showed.
            if (NewRegisterBuyHelper.UserInfo == null)
            {
                return;
            }

            string token = NewRegisterBuyHelper.UserInfo.access_token;
            CommonUrlAction.OnGACollect(CommonUrlAction.PAGE_URL_ACOUNTCENTER, CommonUrlAction.PageAction_Orders_UnlogonBrowser, "");
            this.vm.GetAccountOrders(token);
        }



        /// <summary>
        /// Only the GetOrders result is handled here. The list is reloaded before the result is
        /// reported. A Net result is reported as a network error and any other failure as a data
        /// error; a success is not reported.
        /// </summary>
        internal override void OnViewProcessEnded(EnumCommonRegisterOperateType operatetype, ViewDataBase viewData)
        {
            base.OnViewProcessEnded(operatetype, viewData);
            if (operatetype == EnumCommonRegisterOperateType.GetOrders)
            {
                this.ctlNoData.IsEnabled = true;
                // LoadData reads vm.ViewData, so it runs here, after the fetch has ended, rather
                // than in Refresh.
                this.LoadData();
                if (viewData.ResultType == EnumResultType.Net)
                {
                    CommonUrlAction.OnGACollect(CommonUrlAction.PAGE_URL_ACOUNTCENTER, CommonUrlAction.PageAction_Orders_OperateResult, CommonUrlAction.OperateResult_NetError);

                }
                else if (viewData.ResultType != EnumResultType.Success)
                {
                    CommonUrlAction.OnGACollect(CommonUrlAction.PAGE_URL_ACOUNTCENTER, CommonUrlAction.PageAction_Orders_OperateResult, CommonUrlAction.OperateResult_DataError);
                }
            }
        }

        private void LoadData()
        {

            // A nonzero ResultValue shows the no-data control and returns early, leaving
            // ItemsSource bound to whatever it held before.
            if (vm.ViewData.ResultValue != 0)
            {
                ctlNoData.Visibility = Visibility.Visible;
                return;
            }
            ctlNoData.Visibility = Visibility.Collapsed;
            ProductOrderInfo[] vdata = this.vm.ViewData.OrdersData;

            // Null and empty arrays are handled alike: a log line is written and the list is
            // cleared.
            if (vdata == null)
            {
                LogHelper.WriteLog("没加载到效果数据");
                ic.ItemsSource = null;
                return;
            }
            if (vdata.Length == 0)
            {
                LogHelper.WriteLog("没加载到效果数据");
                ic.ItemsSource = null;
                return;
            }

            this.ic.ItemsSource = vdata;
            
        }
    }
}
