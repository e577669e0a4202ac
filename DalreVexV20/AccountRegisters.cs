/*
 * Passes the purchase library's IRegisters calls to NewRegisterBuyHelper, for registering in the
 * account system or filling the register window.
 */
using CommonRegister.Helpers;
using IxdeNia.Services;

namespace DalreVexV20
{
    /// <summary>
    /// 购买对话框激活时交给账号系统
    /// </summary>
    internal class AccountRegisters : IRegisters
    {
        /// <summary>
        /// 订单缺少邮箱或注册码时以空值交给账号系统，注册失败而不抛出
        /// </summary>
        public bool IEmailAndCodeRegister(string email, string code) => NewRegisterBuyHelper.AotoRegisterAccountSystem(email ?? string.Empty, code ?? string.Empty);

        /// <summary>
        /// Unlike IEmailAndCodeRegister, this passes null values on as they are.
        /// </summary>
        public void SetEmailAndCodeOnRegisterWin(string email, string code) => NewRegisterBuyHelper.ShowRegister(email, code);
    }
}
