namespace CommonRegister
{
    /// <summary>
    /// 登录 GA 的分类与动作
    /// </summary>
    internal static class RS
    {
        internal const string GACategory = "Register";
        internal const string GALevel1 = "Logon";
        internal const string GAAction = "LogonFailedReason";
    }
}
