namespace CommonRegister.ViewModels
{
    /// <summary>
    /// GA名称
    /// </summary>
    public enum EnumGAName
    {
        Contactus,
        HowToCheckCount,
        Logon,
        LogonNewCode,
        LogonPageNext
    }
}
