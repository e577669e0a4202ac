using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonRegister.Views.ViewControls;

namespace CommonRegister.HelpersInternal
{
    /// <summary>
    /// Shows views in a modal DialogBase. Every Show method returns when the window has closed.
    /// </summary>
    internal static class DialogHelper
    {
        private static readonly List<DialogBase> _showingDialogs = new List<DialogBase>();

        private static DialogBase _singtonDialog;

        /// <summary>
        /// Closes the dialog an earlier call of this method still shows, then shows this view.
        /// </summary>
        internal static void ShowSingtonDialog(ViewControlBase view, double height, string title, Window owner = null)
        {
            _singtonDialog?.Close();
            var dialog = new DialogBase(view, height, title, true);
            _singtonDialog = dialog;
            Show(dialog, owner);
            if (_singtonDialog == dialog)
            {
                _singtonDialog = null;
            }
        }

        internal static void ShowDialog(ViewControlBase view, double height)
        {
            Show(new DialogBase(view, height, "", true), null);
        }

        /// <summary>
        /// For views hosting a WinForms control, which a transparent window cannot draw.
        /// </summary>
        internal static void ShowNoTransparencyDialog(ViewControlBase view, double height, string title)
        {
            Show(new DialogBase(view, height, title, false), null);
        }

        /// <summary>
        /// Whether a dialog showing a view of this type is open.
        /// </summary>
        internal static bool IsShowing(Type viewType)
        {
            return _showingDialogs.Any(d => viewType.IsInstanceOfType(d.View));
        }

        private static void Show(DialogBase dialog, Window owner)
        {
            if (owner == null)
            {
                owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w.IsVisible);
            }
            if (owner != null)
            {
                dialog.Owner = owner;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            _showingDialogs.Add(dialog);
            dialog.Closed += (s, e) => _showingDialogs.Remove(dialog);
            dialog.ShowDialog();
        }
    }
}
