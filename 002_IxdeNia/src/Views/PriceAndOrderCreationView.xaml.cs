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
    public class PriceAndOrderCreationView : System.Windows.Window, System.Windows.Markup.IComponentConnector
    {
        internal PriceAndOrderCreationView PriceAndOrderCreation;
        internal ContentPresenter contentPresenter;
        internal ListBox ChooseListPage;
        internal TextBox PhoneText;
        internal VerifyCodeTextBoxEX VerifyCodeText;
        internal System.Windows.Media.RotateTransform ret;
        internal System.Windows.Controls.TextBox FocusHolder;
        internal System.Windows.Controls.Grid WinMask;
        private bool _contentLoaded;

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

        [MethodImpl(MethodImplOptions.NoInlining)]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/IxdeNia;V2.0.1.0;component/views/kernelwindows/winc" + "reationorder/priceandordercreationview.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler)
        {
            return ((System.Delegate)(System.Delegate.CreateDelegate(delegateType, this, handler)));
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
                    this.PriceAndOrderCreation = (PriceAndOrderCreationView)(target);
                    this.PriceAndOrderCreation.Loaded += new System.Windows.RoutedEventHandler(this.PriceAndOrderCreation_Loaded);
                    this.PriceAndOrderCreation.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.PriceAndOrderCreation_MouseLeftButtonDown);
                    return;
                case 2:
                    this.contentPresenter = ((System.Windows.Controls.ContentPresenter)(target));
                    return;
                case 3:
                    this.ChooseListPage = ((System.Windows.Controls.ListBox)(target));
                    return;
                case 4:
                    this.PhoneText = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 5:
                    this.VerifyCodeText = ((IxdeNia.Controls.VerifyCodeTextBoxEX)(target));
                    return;
                case 6:
                    this.ret = ((System.Windows.Media.RotateTransform)(target));
                    return;
                case 7:
                    this.FocusHolder = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 8:
                    this.WinMask = ((System.Windows.Controls.Grid)(target));
                    return;
            }
            this._contentLoaded = true;
        }
    }
}
