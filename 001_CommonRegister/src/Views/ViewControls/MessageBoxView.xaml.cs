/*
 * Shows a title, message and sub-message in a parent window and records which button closed it.
 * The close button leaves DialogResult null, the first button sets false, the second true.
 */
using System.Windows;
using System.Windows.Controls;

namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// MessageBoxView.xaml 的交互逻辑
    /// </summary>
    public partial class MessageBoxView : ViewControlBase
    {
        /// <summary>
        /// Stays null unless one of the two answer buttons was clicked.
        /// </summary>
        public bool? DialogResult { get; private set; } = null;

        public MessageBoxView(string title, string msg, string subMsg)
        {
            InitializeComponent();
            txtTitle.Text = title;
            txtmsg.Text = msg;
            txtSubMsg.Text = subMsg;
        }

        protected override void OnViewLoad()
        {
            base.OnViewLoad();
            this.ParentWindow.ShowCloseWindow = false;
        }
       

        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            CloseParentWindow();
        }

        private void Btn1_Click(object sender, RoutedEventArgs e)
        {
            // Set before closing, so code that reads it after the window closes sees the answer.
            DialogResult = false;
            CloseParentWindow();
        }

        private void Btn2_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            CloseParentWindow();
        }

    
       
    }
}
