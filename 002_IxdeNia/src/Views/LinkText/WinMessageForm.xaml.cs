using System.Windows;
using IxdeNia.Helpers;

namespace IxdeNia.Views.LinkText
{
    /// <summary>
    /// 消息窗体
    /// </summary>
    public partial class WinMessageForm : Window
    {

        public WinMessageForm()
        {
            InitializeComponent();
            // The window's font family is set after InitializeComponent so it applies to the
            // elements already built from the markup.
            TSResourceResetHelper.SetWinFontFamily(this);
        }

        /// <summary>
        /// 关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseWin_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult only works when the window was opened with ShowDialog; that
            // caller then gets false.
            this.DialogResult = false;
            this.Close();
        }
        /// <summary>
        ///  关闭事件 并返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
        /// <summary>
        /// 关闭事件 并返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // This and ReturnTrue_Click are the only handlers that give true; every other close
            // path gives false.
            this.DialogResult = true;
            this.Close();
        }


        /// <summary>
        /// 关闭 同时返回false
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReturnFalse_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
        /// <summary>
        /// 关闭示表 并返回ture
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReturnTrue_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }
    }
}
