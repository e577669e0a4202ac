namespace CommonRegister.CommonHelpers
{
    /// <summary>
    /// 日志所属模块
    /// </summary>
    internal enum LogModelType
    {
        CommonRegister
    }
}
