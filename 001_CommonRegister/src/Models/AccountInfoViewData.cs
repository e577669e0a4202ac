/*
 * Holds the account page's state for data binding: arrays of product permissions and orders, plus
 * two flags that mark a fetch in progress. Each setter stores the value and then raises a change
 * under that property's own name through ViewDataBase's RaisePropertyChanged.
 */
using CommonRegister.Models.HttpJsons;

namespace CommonRegister.Models
{
    class AccountInfoViewData : ViewDataBase
    {
        /// <summary>
        /// A notification is raised only when an array is replaced through its setter, so changing
        /// an element of the current array raises nothing.
        /// </summary>
        private ProductPermission[] _permissionsData;

        private ProductOrderInfo[] _ordersData;

        private bool _isGettingOrders;
        private bool _isGettingPermission;

        public ProductPermission[] PermissionsData
        {
            get { return _permissionsData; }
            set
            {
                _permissionsData = value;
                this.RaisePropertyChanged(nameof(PermissionsData));
            }
        }
        public ProductOrderInfo[] OrdersData
        {
            get { return _ordersData; }
            set
            {
                _ordersData = value;
                this.RaisePropertyChanged(nameof(OrdersData));
            }
        }
        public bool IsGettingOrders
        {
            get => _isGettingOrders;
            set
            {
                _isGettingOrders = value;
                this.RaisePropertyChanged(nameof(IsGettingOrders));
            }
        }

        public bool IsGettingPermission
        {
            get => _isGettingPermission;
            set
            {
                _isGettingPermission = value;
                this.RaisePropertyChanged(nameof(IsGettingPermission));
            }
        }
    }

}
