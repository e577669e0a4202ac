namespace CommonRegister.Helpers
{
    /// <summary>
    /// 购买入口
    /// </summary>
    public enum EnumBuyType
    {
        Logon,
        AccountCenter,
        WebBrowser
    }
}
