namespace CommonRegister.ViewModels
{
    /// <summary>
    /// GA分类
    /// </summary>
    public enum EnumGACategory
    {
        Logon,
        Register
    }
}
