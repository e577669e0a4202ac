using System.Collections.Generic;

namespace IxdeNia.Models
{
    /// <summary>
    /// 订单信息; the "content" of the order-detail reply.
    /// </summary>
    public class OrderInformation
    {
        /// <summary>
        /// 订单编号
        /// </summary>
        public string CustomOid { get; set; }

        /// <summary>
        /// 订单商品
        /// </summary>
        public List<ItemPro> Items { get; set; }

        /// <summary>
        /// 下单人电话
        /// </summary>
        public string Phone { get; set; }

        /// <summary>
        /// 激活邮箱
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 支付平台, 1 = Alipay
        /// </summary>
        public int PlatformType { get; set; }
    }
}
