/*
 * Gives the view two commands, which call TSChinesePurchaseInitHelper.UserAgreement and
 * PrivacyPolicy.
 */
using IxdeNia.Helpers;

namespace IxdeNia.ViewModels.LinkText
{
    /// <summary>
    /// 用户协议和隐私政策链接
    /// </summary>
    public class WinUserProtocolTextModel : ContextBase
    {
        /// <summary>
        /// 用户协议
        /// </summary>
        public RelayCommand UserAgreement => new RelayCommand(() =>
        {
            // The getter builds a new command on each read, but every instance runs the same call.
            TSChinesePurchaseInitHelper.UserAgreement();
        });

        /// <summary>
        /// 隐私政策
        /// </summary>
        public RelayCommand PrivacyPolicy => new RelayCommand(() =>
        {
            TSChinesePurchaseInitHelper.PrivacyPolicy();
        });
    }
}
