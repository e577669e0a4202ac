using IxdeNia.Helpers;

namespace IxdeNia.ViewModels.LinkText
{
    /// <summary>
    /// 窗体下方文本连接: online service and official site.
    /// </summary>
    public class WinButtomLinkTextModel : ContextBase
    {
        /// <summary>
        /// 在线客服
        /// </summary>
        public RelayCommand FeedBack => new RelayCommand(() =>
        {
            TSChinesePurchaseInitHelper.FeedBack();
        });

        /// <summary>
        /// 官网
        /// </summary>
        public RelayCommand JumpWebBuy => new RelayCommand(() =>
        {
            TSChinesePurchaseInitHelper.JumpWebBuy();
        });
    }
}
