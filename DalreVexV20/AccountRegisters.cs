using CommonRegister.Helpers;
using IxdeNia.Services;

namespace DalreVexV20
{
    /// <summary>
    /// 购买对话框激活时交给账号系统
    /// </summary>
    internal class AccountRegisters : IRegisters
    {
        public bool IEmailAndCodeRegister(string email, string code) => NewRegisterBuyHelper.AotoRegisterAccountSystem(email, code);

        public void SetEmailAndCodeOnRegisterWin(string email, string code) => NewRegisterBuyHelper.ShowRegister(email, code);
    }
}
