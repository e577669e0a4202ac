namespace CommonRegister.Models.HttpJsons
{
    /// <summary>
    /// 设备查询返回的设备列表
    /// </summary>
    public class DeviceQueryRequestData
    {
        public string[] devices { get; set; }
    }
}
