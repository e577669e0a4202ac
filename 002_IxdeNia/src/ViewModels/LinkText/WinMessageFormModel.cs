using System.Windows;

namespace IxdeNia.ViewModels.LinkText
{
    /// <summary>
    /// 消息窗体. select names the message: a language key ("UserDealPrivacyPolicy",
    /// "BuyProduct_ReturnTips") or, when no resource has that key, the sentence itself. The return
    /// tips ask whether to leave the payment; every other message asks to agree to the terms.
    /// </summary>
    public class WinMessageFormModel : ContextBase
    {
        public WinMessageFormModel(string select)
        {
            MessageText = FindText(select, select);
            IsReturnTips = select == "BuyProduct_ReturnTips";
            CancelButtonText = IsReturnTips ? "取消" : "不同意";
            ConfirmButtonText = IsReturnTips ? "确定" : "同意";
        }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string MessageText { get; }

        /// <summary>
        /// 返回提示; its buttons are Button_Click (cancel, false) and Button_Click_1 (leave, true).
        /// </summary>
        public bool IsReturnTips { get; }

        /// <summary>
        /// 同意条款; its buttons are ReturnFalse_Click (disagree) and ReturnTrue_Click (agree).
        /// </summary>
        public bool IsAgreementForm => !IsReturnTips;

        /// <summary>
        /// 左侧按钮文本 (the answer false)
        /// </summary>
        public string CancelButtonText { get; }

        /// <summary>
        /// 右侧按钮文本 (the answer true)
        /// </summary>
        public string ConfirmButtonText { get; }

        /// <summary>
        /// The text of a language resource, or the given text when there is no such resource.
        /// </summary>
        private static string FindText(string key, string text)
        {
            if (Application.Current?.TryFindResource(key) is string value)
                return value;
            return text;
        }
    }
}
