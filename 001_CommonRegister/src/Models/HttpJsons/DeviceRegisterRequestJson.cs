namespace CommonRegister.Models.HttpJsons
{
    /// <summary>
    /// 设备注册请求
    /// </summary>
    public class DeviceRegisterRequestJson
    {
        public string[] devices { get; set; }
    }
}
