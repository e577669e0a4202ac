/*
 * A WPF registration window that works on a shared MainViewModel held in its DataContext. On load
 * it sets the register or unregister state and restores the initial email and code after a
 * register click. On unload it unsubscribes the view model from the register-validity event, and
 * on close it resets the singleton view model. The close button returns the offline state to
 * CanRegister instead of closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommonRegister.Helpers;
using CommonRegister.HelpersInternal;
using CommonRegister.ViewModels;
using DllWrapper.Register;
using DllWrapper.Weblog;

namespace CommonRegister.Views
{
    /// <summary>
    ///     OldRegisterWindow.xaml 的交互逻辑
    /// </summary>
    public partial class OldRegisterWindow:Window
    {
        public OldRegisterWindow()
        {
            InitializeComponent();
            // Publishes this instance so the buy helper can reach the open register window.
            NewRegisterBuyHelper.CurrentRegisterWin = this;
            ResourceDictionaryHelper.SetFontFamilyForWindow(this);
        }

        private void TitleBarGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left button is not pressed, so the exception is
                // ignored.
                DragMove();
            }
            catch
            {
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
        }


        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (Owner != null)
            {
                // Gives input back to the owner once this window is gone.
                Owner.IsHitTestVisible = true;
            }
            MainViewModel.Instance.Reset();
        }


        private void Win_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as MainViewModel;

            // When already registered, a pending register click selects the unregister state;
            // otherwise the registered state is shown.
            if (Weblog.Instance().IsRegsitered())
            {
                if (vm.IsHasClickRegister)
                {
                    vm.SetUnRegisterState();
                }
                else
                {
                    vm.SetRegisterState();
                }
            }
            vm.RgErrorVisible = Visibility.Collapsed;

            if (vm.IsHasClickRegister)
            {
                vm.EmailAddress = vm.InitEmailAddress;
                vm.RegisterCode = vm.InitRegisterCode;
                // Clearing the flag stops the next load from restoring the initial values again.
                vm.IsHasClickRegister = false;
            }
        }

        private void Win_Unloaded(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as MainViewModel;
            Weblog.Instance().CheckRegisterValidEvent -=
                vm.RegisterEvent;
        }

        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            var vm = DataContext as MainViewModel;
            if (vm.RgState != RegisterState.RegisterOutOffNetWork)
            {
                Close();
                return;
            }

            vm.RgState = RegisterState.CanRegister;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        private void Win_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Shifting by half the size change keeps the centre fixed: widening from 400 to 500
            // moves Left 50 to the left.
            Left = Left - (e.NewSize.Width - e.PreviousSize.Width)/2;
            Top = Top - (e.NewSize.Height - e.PreviousSize.Height)/2;
            // Growth can push Top negative, so it is clamped at zero.
            if (Top < 0d)
            {
                Top = 0d;
            }
        }
    }
}
