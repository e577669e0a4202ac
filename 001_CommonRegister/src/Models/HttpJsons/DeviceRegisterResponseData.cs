namespace CommonRegister.Models.HttpJsons
{
    /// <summary>
    /// 设备注册返回的授权信息
    /// </summary>
    public class DeviceRegisterResponseData
    {
        public LogonAuthData auth { get; set; }
    }
}
