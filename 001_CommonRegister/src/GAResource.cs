namespace CommonRegister
{
    /// <summary>
    /// 登录 GA 的标签
    /// </summary>
    internal static class GAResource
    {
        internal const string L_Success = "Success";
        internal const string LogInFailed = "LogInFailed";
        internal const string L_Expired = "Expired";
        internal const string CodeWrong = "CodeWrong";
        internal const string L_VertifyFailed = "VertifyFailed";
        internal const string L_PCLimited = "PCLimited";
        internal const string NetWorkError = "NetWorkError";
        internal const string EmailErr = "EmailError";
        internal const string Cracked = "Cracked";
        internal const string L_Unknown = "Unknown";
    }
}
