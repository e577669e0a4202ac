using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using IxdeNia.Helpers;

namespace IxdeNia.Views
{
    /// <summary>
    /// ActivationAndOrderDetailView.xaml 的交互逻辑
    /// </summary>
    public partial class ActivationAndOrderDetailView : Window
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ActivationAndOrderDetailView()
        {
            InitializeComponent();
            TSResourceResetHelper.SetWinFontFamily(this); //重设窗口字体
        }

        #region 窗口方法

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActivationAndOrderDetail_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        #endregion
    }
}
