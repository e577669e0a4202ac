using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using IxdeNia.Controls;
using IxdeNia.Helpers;

namespace IxdeNia.Views
{
    /// <summary>
    /// PriceAndOrderCreationView.xaml 的交互逻辑
    /// </summary>
    public partial class PriceAndOrderCreationView : System.Windows.Window
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PriceAndOrderCreationView()
        {
            InitializeComponent();
            TSResourceResetHelper.SetWinFontFamily(this);  //重设窗口字体
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PriceAndOrderCreation_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if(TSResourceResetHelper.OrderPriceWinBanner != null)
            {
                this.WinMask.Width = 1122;
                this.MinWidth = 1130;
                this.MaxWidth = 1131;
                this.contentPresenter.Content = TSResourceResetHelper.OrderPriceWinBanner;
            }
            else
            {
                this.WinMask.Width = 882;
                this.MinWidth = 890;
                this.MaxWidth = 891;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PriceAndOrderCreation_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
