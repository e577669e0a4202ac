namespace CommonRegister.Enums
{
    /// <summary>
    /// 页面方法的操作类型
    /// </summary>
    public enum EnumCommonRegisterOperateType
    {
        None,
        LogOn,
        LogOnBackground,
        GetAuth,
        GetOrders,
        GetPermissions
    }
}
