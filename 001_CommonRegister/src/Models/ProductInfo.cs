/*
 * Plain data holder for a product: brand, product text, numeric ID and display name, each a
 * get/set property over its own private field.
 */
using CommonRegister.ViewModels;

namespace CommonRegister.Models
{
    public class ProductInfo
    {
        private string brand;
        private string product;
        private int productID;
        private string productName;

        public string Brand { get => brand; set => brand = value; }
        public string Product { get => product; set => product = value; }
        public int ProductID { get => productID; set => productID = value; }
        public string ProductName { get => productName; set => productName = value; }

    }
}
