namespace CommonRegister.Models.HttpJsons
{
    /// <summary>
    /// 产品权限，auth 由 PermissionInfoConverter 显示
    /// </summary>
    public class ProductPermission
    {
        public int pid { get; set; }
        public string product_name { get; set; }
        public LogonAuthData auth { get; set; }
    }
}
