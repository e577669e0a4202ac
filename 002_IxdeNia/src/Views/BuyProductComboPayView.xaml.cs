using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using IxdeNia.Helpers;

namespace IxdeNia.Views
{
    /// <summary>
    /// BuyProductComboPayView.xaml 的交互逻辑
    /// </summary>
    public partial class BuyProductComboPayView : System.Windows.Window
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BuyProductComboPayView()
        {
            InitializeComponent();
            TSResourceResetHelper.SetWinFontFamily(this);  //重设窗口字体
        }


        #region 窗口方法

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProductComboPay_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        #endregion
    }
}
