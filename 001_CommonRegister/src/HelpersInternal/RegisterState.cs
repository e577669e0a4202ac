namespace CommonRegister.HelpersInternal
{
    /// <summary>
    /// 旧注册窗口的注册状态
    /// </summary>
    public enum RegisterState
    {
        None,
        CanRegister,
        IsRegisting,
        RegisterSuccess,
        RegisterOutOffNetWork,
        RegisterFailed,
        BlackOrWithOutAccount
    }
}
