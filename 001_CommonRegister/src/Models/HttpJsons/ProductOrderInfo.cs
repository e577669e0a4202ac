namespace CommonRegister.Models.HttpJsons
{
    /// <summary>
    /// 订单信息，status 由 OrderStatusConverter 显示
    /// </summary>
    public class ProductOrderInfo
    {
        public string order_no { get; set; }
        public int pid { get; set; }
        public string product_name { get; set; }
        public string price { get; set; }
        public string currency { get; set; }
        public int status { get; set; }
        public ulong create_time { get; set; }
    }
}
