using System.Windows;
using System.Windows.Input;
using CommonRegister.Helpers;
using CommonRegister.Views.ViewControls;

namespace CommonRegister.HelpersInternal
{
    /// <summary>
    /// The window DialogHelper shows a view in.
    /// </summary>
    public partial class DialogBase : Window
    {
        /// <summary>
        /// A transparent window gets the host's corner, shadow and border; an opaque one (needed
        /// when the view hosts a WinForms control) keeps square corners.
        /// </summary>
        internal DialogBase(ViewControlBase view, double height, string title, bool transparency)
        {
            InitializeComponent();
            View = view;
            Height = height;
            tbTitle.Text = title;
            bdRoot.BorderBrush = ResourceDictionaryHelper.WindowBorderBrush;
            if (transparency)
            {
                AllowsTransparency = true;
                Background = null;
                bdRoot.CornerRadius = ResourceDictionaryHelper.WindowCorner;
                bdRoot.Effect = ResourceDictionaryHelper.WindowShadow;
                bdRoot.Margin = new Thickness(10);
            }
            content.Content = view;
            ResourceDictionaryHelper.SetFontFamilyForWindow(this);
        }

        /// <summary>
        /// The view shown in this window.
        /// </summary>
        internal ViewControlBase View { get; }

        /// <summary>
        /// Whether the window's own close button is shown.
        /// </summary>
        public bool ShowCloseWindow
        {
            set { btnClose.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        private void GridTitle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
