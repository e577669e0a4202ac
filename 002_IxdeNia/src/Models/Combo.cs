using System.Collections.Generic;
using System.ComponentModel;

namespace IxdeNia.Models
{
    /// <summary>
    /// 套餐; one element of the product list the server returns as a JSON array.
    /// </summary>
    public class Combo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 套餐Id; sent as "items[Id]=1" when the order is placed.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 站点; sent as "siteId".
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// 购物来源; sent as "itemsFrom".
        /// </summary>
        public int Cart { get; set; }

        /// <summary>
        /// 币种; sent as "url_region".
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// 语言; sent as "carType".
        /// </summary>
        public int Language { get; set; }

        /// <summary>
        /// 推荐, 1 = recommended; a recommended combo starts checked.
        /// </summary>
        public int Recommend { get; set; }

        /// <summary>
        /// 是否续费, 0 = no renewal.
        /// </summary>
        public int IsSupportRenewal { get; set; }

        /// <summary>
        /// 套餐名称
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 现价
        /// </summary>
        public string NewPrice { get; set; }

        /// <summary>
        /// 原价
        /// </summary>
        public string OldPrice { get; set; }

        /// <summary>
        /// 月均价
        /// </summary>
        public string MonthlyPrice { get; set; }

        /// <summary>
        /// 授权说明
        /// </summary>
        public string LicenseText { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public List<PaymentMethod> PaymentMethods { get; set; } = new List<PaymentMethod>();

        private bool _isChecked;

        /// <summary>
        /// 是否选中; not sent by the server, it is the state of the product strip's radio button.
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                _isChecked = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
            }
        }
    }
}
