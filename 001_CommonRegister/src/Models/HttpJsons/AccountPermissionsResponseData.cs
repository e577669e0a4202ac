namespace CommonRegister.Models.HttpJsons
{
    /// <summary>
    /// 账户中心产品权限列表
    /// </summary>
    public class AccountPermissionsResponseData
    {
        public ProductPermission[] products { get; set; }
    }
}
