namespace CommonRegister.Models.HttpJsons
{
    /// <summary>
    /// 账户中心订单列表
    /// </summary>
    public class AccountOrdersResponseData
    {
        public ProductOrderInfo[] orders { get; set; }
    }
}
