namespace IxdeNia.Models
{
    /// <summary>
    /// 购物车; the "data" of the payOrder reply.
    /// </summary>
    public class ShoppingCart
    {
        /// <summary>
        /// 待支付金额
        /// </summary>
        public string Amount { get; set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string GoodsName { get; set; }

        /// <summary>
        /// 支付二维码, a data URI "...base64,&lt;png&gt;"
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// 订单Token, used to poll the order detail.
        /// </summary>
        public string Token { get; set; }
    }
}
