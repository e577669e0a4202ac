/*
 * Shows the progress of sending feedback in a small window. The constructor loads the XAML,
 * applies the shared window font, starts an endless spinner rotation, then shows the panel for the
 * given send state. FeedBackMessageBox can be called again later to switch panels as the state
 * changes. Each call leaves one of the three panels visible. The data context is set only once the
 * window has loaded.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using CommonRegister.HelpersInternal;
using CommonRegister.ViewModels;

namespace CommonRegister.Views
{
    /// <summary>
    /// 反馈消息窗口
    /// </summary>
    public partial class FeedbackDialogMessageBox
    {
        internal FeedbackDialogMessageBox(FeedBackState feedBackState)
        {
            // This must run first, because the named elements such as trans and the PART_ panels
            // are null until the XAML is loaded.
            InitializeComponent();
            SetWindowFontFamily(this);
            // Turns the transform from 0 to 360 degrees each second and repeats without end,
            // whichever panel is showing.
            trans.BeginAnimation(RotateTransform.AngleProperty, new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1)) { RepeatBehavior = RepeatBehavior.Forever });
            FeedBackMessageBox(feedBackState);
        }

        /// <summary>
        /// 反馈消息窗口
        /// </summary>
        /// <param name="feedBackState">发送反馈状态</param>
        internal void FeedBackMessageBox(FeedBackState feedBackState)
        {
            switch (feedBackState)
            {
                //正在发送
                case FeedBackState.IsSending:
                    PART_FeedbackSend.Visibility = Visibility.Visible;
                    PART_FeedbackSuccess.Visibility = Visibility.Collapsed;
                    PART_FeedBackSendFailed.Visibility = Visibility.Collapsed;
                    break;
                //发送成功
                case FeedBackState.SendSuccess:
                    PART_FeedbackSuccess.Visibility = Visibility.Visible;
                    PART_FeedbackSend.Visibility = Visibility.Collapsed;
                    PART_FeedBackSendFailed.Visibility = Visibility.Collapsed;
                    break;
                //发送失败
                default:
                    // Any state other than IsSending or SendSuccess ends up here and shows the
                    // failure panel.
                    PART_FeedBackSendFailed.Visibility = Visibility.Visible;
                    PART_FeedbackSend.Visibility = Visibility.Collapsed;
                    PART_FeedbackSuccess.Visibility = Visibility.Collapsed;

                    break;
            }
        }

        #region 操作

        /// <summary>
        /// 鼠标左键按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TitleBarGrid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws InvalidOperationException unless the left button is down, and
                // MouseDown also fires for other buttons, so the exception is swallowed.
                DragMove();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Btn_close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 窗口加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Bindings in the window resolve against the shared MainViewModel instance from this
            // point on.
            DataContext = MainViewModel.Instance;
        }


        #endregion

        /// <summary>
        /// 设置窗口字体
        /// </summary>
        /// <param name="window">窗口</param>
        internal static void SetWindowFontFamily(object window)
        {
            //字体替换
            CommonRegister.Helpers.ResourceDictionaryHelper.SetFontFamilyForWindow((Window)window);
        }
    }
}
