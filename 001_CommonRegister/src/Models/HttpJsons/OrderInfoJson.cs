/*
 * Pairs an order's email with its code, both plain strings.
 */
namespace CommonRegister.Models.HttpJsons
{
    /// <summary>
    /// 订单信息
    /// </summary>
    public class OrderInfoJson
    {
        public string Email { get; set; }
        public string Code { get; set; }
    }
}
