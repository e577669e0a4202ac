/*
 * Shows a small icon beside the product name when a shared banner image is available, and hides it
 * otherwise. The check runs only when the control loads, reading the static image at that moment.
 */
using System.Windows;
using System.Windows.Controls;
using IxdeNia.Helpers;

namespace IxdeNia.Views.LinkText
{
    /// <summary>
    /// 产品名称小图标
    /// </summary>
    public partial class ProductNmaeIocView : UserControl
    {
        public ProductNmaeIocView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 界面加载后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProductNmaeIoc_Loaded(object sender, RoutedEventArgs e)
        {
            if (TSResourceResetHelper.WinBannerIoc == null)
            {
                WinIoc.Visibility = Visibility.Hidden;
                // Hidden alone still reserves layout space, so the width and height are also set
                // to zero to take up no room.
                WinIoc.Width = 0;
                WinIoc.Height = 0;
            }
            else
            {
                WinIoc.Visibility = Visibility.Visible;
                WinIoc.Width = 17;
                WinIoc.Height = 17;

                WinIoc.Source = TSResourceResetHelper.WinBannerIoc;
            }

        }
      

    }
}
