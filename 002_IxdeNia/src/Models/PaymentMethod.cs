namespace IxdeNia.Models
{
    /// <summary>
    /// 支付方式
    /// </summary>
    public class PaymentMethod
    {
        /// <summary>
        /// 1 = WeChat, 2 = Alipay
        /// </summary>
        public int Type { get; set; }
    }
}
