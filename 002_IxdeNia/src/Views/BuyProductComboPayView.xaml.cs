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
    public class BuyProductComboPayView : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        internal BuyProductComboPayView ProductComboPay;
        internal System.Windows.Media.RotateTransform ret;
        private bool _contentLoaded;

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
        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/IxdeNia;V2.0.1.0;component/views/kernelwindows/winc" +
                    "reationorder/buyproductcombopayview.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler)
        {
            return System.Delegate.CreateDelegate(delegateType, (object)this, handler);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.ProductComboPay = (BuyProductComboPayView)(target);
                    this.ProductComboPay.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.ProductComboPay_MouseLeftButtonDown);
                    return;
                case 2:
                    this.ret = (System.Windows.Media.RotateTransform)(target);
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
