namespace IxdeNia.Services
{
    /// <summary>
    /// 注册接口; the host implements it and hands it in through
    /// TSChinesePurchaseInitHelper.InitRegisters.
    /// </summary>
    public interface IRegisters
    {
        /// <summary>
        /// Activates with the e-mail and registration code of a paid order; true when the
        /// activation succeeded.
        /// </summary>
        bool IEmailAndCodeRegister(string email, string code);

        /// <summary>
        /// Fills the host's register window with the e-mail and registration code.
        /// </summary>
        void SetEmailAndCodeOnRegisterWin(string email, string code);
    }
}
