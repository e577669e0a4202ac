namespace CommonRegister.Enums
{
    /// <summary>
    /// 操作结果，数值为账号系统与页面方法返回的结果码
    /// </summary>
    public enum EnumResultType
    {
        Success = 0,
        Right = 0,
        Stop = 200001,
        NetworkError = 200002,
        Net = 200002,
        Exception = 200003,
        Vetoed = 200005,
        AccountNotExist = 200006,
        VertifyCodeError = 200007,
        VertifyFailed = 200008,
        EmailError = 200011,
        PCLimited = 200012,
        BlackList = 200013,
        AccountBlackList = 200014,
        Cracked = 200015,
        ServerError = 200016,
        Expired = 200017
    }
}
