/*
 * Opens the purchase, combo payment, order detail and message windows as modal dialogs, and
 * supplies version and hardware strings. Each dialog method builds a view, gives it a new view
 * model, hides it from the taskbar, centers it over an owner window and applies corner radii from
 * TSResourceResetHelper before calling ShowDialog, which blocks until the window closes. The three
 * purchase-flow dialogs are owned by the application's main window and log, then swallow, any
 * exception. The message dialog takes its owner from the caller and lets exceptions propagate.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using IxdeNia.ViewModels;
using IxdeNia.ViewModels.LinkText;
using IxdeNia.Views;
using TS.Base;
using IxdeNia.Services;
using IxdeNia.Attibutes;
using IxdeNia.Helpers.Context;
using IxdeNia.Models;
using IxdeNia.Views.LinkText;

namespace IxdeNia.Helpers
{
    public class TSChinesePurchaseBaseHelper
    {
        /// <summary>显示购买界面</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowPurchaseDialog()
        {
            try
            {
                if (AidedBase.LogProt != null) AidedBase.LogProt.Info(nameof(TSChinesePurchaseBaseHelper) + @".ShowPurchaseDialog");
                // Runs before the window is created, so if this call or the GA event throws, no
                // dialog opens and the exception is only logged.
                BuyShowCountServer.InitServer(AidedBase.ProductMinPid);

                GAHelpers.GAOpenBuyDialog();
                var win = new PriceAndOrderCreationView
                {
                    DataContext = new PriceAndOrderCreationViewModel(),
                    ShowInTaskbar = false,
                    Owner = Application.Current.MainWindow,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner
                };
                // Only the purchase window also gets textbox and button radii; the other dialogs
                // set just the window radius.
                CommonAttribute.SetCornerRadius(win, TSResourceResetHelper.WinCornerRadius);
                CommonAttribute.SetTextboBoxCornerRadius(win, TSResourceResetHelper.TextboBoxCornerRadius);
                CommonAttribute.SetBtnCornerRadius(win, TSResourceResetHelper.ButtonCornerRadius);
                // Blocks until the user closes the window; the dialog result is ignored.
                win.ShowDialog();
            }
            catch (Exception ex)
            {
                AidedBase.LogProt?.Error(nameof(TSChinesePurchaseBaseHelper) + @".ShowPurchaseDialog", ex);
            }
        }
        
        /// <summary>显示商品组合支付</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowProductComboPayDialog(ShoppingCart cartmsg, List<PaymentMethod> payment)
        {
            try
            {
                AidedBase.LogProt?.Info(nameof(TSChinesePurchaseBaseHelper) + @".ShowProductComboPayDialog");
                var win = new BuyProductComboPayView();
                // The view model receives the window itself along with the cart and payment list.
                win.DataContext = new BuyProductComboPayViewModel(cartmsg, payment, win);
                win.ShowInTaskbar = false;
                win.Owner = Application.Current.MainWindow;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                CommonAttribute.SetCornerRadius(win, TSResourceResetHelper.WinCornerRadius);
                win.ShowDialog();
            }
            catch (Exception ex)
            {
                AidedBase.LogProt?.Error(nameof(TSChinesePurchaseBaseHelper) + @".ShowProductComboPayDialog", ex);
            }
        }

        /// <summary>显示订单信息</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ShowPayOrderInformationDialog(OrderInformation order)
        {
            try
            {
                AidedBase.LogProt?.Info(nameof(TSChinesePurchaseBaseHelper) + @".ShowPayOrderInformationDialog");
                var win = new ActivationAndOrderDetailView();
                win.DataContext = new ActivationAndOrderDetailViewModel(order);
                win.ShowInTaskbar = false;
                win.Owner = Application.Current.MainWindow;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                CommonAttribute.SetCornerRadius(win, TSResourceResetHelper.WinCornerRadius);
                win.ShowDialog();
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this logs a fixed message rather than the method
                // name.
                AidedBase.LogProt?.Error(@"支付订单查看异常", ex);
            }
        }
        
        /// <summary>显示消息弹窗</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ShowMassageDialog(Window window, string select = "UserDealPrivacyPolicy")
        {
            // ShowDialog returns a nullable bool, so the result is held as bool? until the
            // comparison below.
            bool? result = null;
            AidedBase.LogProt?.Info(nameof(TSChinesePurchaseBaseHelper) + @".ShowMassageDialog【" + select);

            var win = new WinMessageForm()
            {
                DataContext = new WinMessageFormModel(select)
            };
            win.ShowInTaskbar = false;
            // The owner is the caller's window rather than the main window, so this dialog can be
            // stacked over another dialog.
            win.Owner = window;
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            CommonAttribute.SetCornerRadius(win, TSResourceResetHelper.WinCornerRadius);
            result = win.ShowDialog();
            // Comparing with true maps both false and null to false, so only an explicit true
            // result counts as confirmation.
            return result == true;
        }

        /// <summary>获取程序集版本</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetIxdeNiaVersion()
        {
            try
            {
                // If reading the version throws, the catch logs it and returns the literal
                // "Error", so callers always get a string.
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
            catch (Exception ex)
            {
                AidedBase.LogProt?.Error(nameof(TSChinesePurchaseBaseHelper) + @".GetIxdeNiaVersion", ex);
                return @"Error";
            }
        }

        /// <summary>获取当前电脑的硬件信息</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetComputerInformation()
        {
            AidedBase.LogProt?.Info(nameof(TSChinesePurchaseBaseHelper) + @".GetComputerInformation");
            // There is no try block here, so an exception from ComputerInformation or from Trim
            // reaches the caller; Trim strips leading and trailing whitespace.
            return AidedBase.ComputerInformation().Trim();
        }
    }
}
