/*
 * A window whose buttons each open a registration, purchase or feedback dialog through the
 * register and purchase helpers. Only the device-limit button reads input: it splits the text box
 * into ids and shows the limit dialog just when the helper reports that those ids exceed the
 * limit.
 */
using System;
using System.Configuration;
using System.Windows;
using CommonRegister.Helpers;
using IxdeNia.Helpers;

namespace DalreVexV20
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Logon_Click(object sender, RoutedEventArgs e) => NewRegisterBuyHelper.ShowRegister();

        private void DeviceLimit_Click(object sender, RoutedEventArgs e)
        {
            // Commas and spaces both separate ids, and empty entries are dropped, so "a, b" gives
            // two ids, not three.
            var ids = txtDeviceIds.Text.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (NewRegisterBuyHelper.IsExceedDeviceLimit(ids)) NewRegisterBuyHelper.ShowDeviceLimitDialog();
        }

        /// <summary>
        /// The purchase URL comes from the BuyUrl appSetting; a missing key passes null on to
        /// ShowCNBuy.
        /// </summary>
        private void WebBuy_Click(object sender, RoutedEventArgs e) => NewRegisterBuyHelper.ShowCNBuy(ConfigurationManager.AppSettings["BuyUrl"], this, true);

        private void Purchase_Click(object sender, RoutedEventArgs e) => TSChinesePurchaseBaseHelper.ShowPurchaseDialog();

        private void OldRegister_Click(object sender, RoutedEventArgs e) => RegisterHelper.ShowReigster(ResourceDictionaryHelper.CurrentCulture, ResourceDictionaryHelper.ProductInfo.ProductName, this);

        private void FeedBack_Click(object sender, RoutedEventArgs e) => FeedBackHelper.ShowFeedBackWin(owner: this);
    }
}
