/*
 * Hosts the link text at the bottom of a window, binding each instance to a newly created view
 * model.
 */
using System.Windows.Controls;

namespace IxdeNia.Views.LinkText
{
    /// <summary>
    /// 窗体下方文本连接
    /// </summary>
    public partial class WinButtomLinkText : UserControl
    {
        public WinButtomLinkText()
        {
            InitializeComponent();

            this.DataContext = new ViewModels.LinkText.WinButtomLinkTextModel();
        }
    }
}
