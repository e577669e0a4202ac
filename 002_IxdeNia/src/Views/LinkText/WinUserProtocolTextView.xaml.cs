/*
 * Shows the user agreement and charter links at the bottom of a window, with each instance bound
 * to a newly created view model.
 */
using System.Windows.Controls;

namespace IxdeNia.Views.LinkText
{
    /// <summary>
    /// 窗体底部用户协议和用户章程文本各链接按钮
    /// </summary>
    public partial class WinUserProtocolText : UserControl
    {

        public WinUserProtocolText()
        {
            InitializeComponent();
            this.DataContext = new ViewModels.LinkText.WinUserProtocolTextModel();
        }
    }
}
