/*
 * Product summary shown in a cart line. Its retail and wholesale prices have private setters, so
 * only code inside this class can assign them, and GetPrice picks between them by role.
 */
using System.Web;

namespace QuateVio.Areas.User.Dto.ShoppingCart
{
    public class CartProductDto
    {
        public string Id { get; set; }
        
        public string Name { get; set; }

        public string ImageFileContent { get; set; }

        public string UnitName { get; set; }
        public int variationId { get; set; }
        public string Variation { get; set; }
        public decimal RetailPrice { get; private set; }

        public decimal WholeSalePrice { get; private set; }

        /// <summary>
        /// Only the exact role "WholeSaleUser" yields the wholesale price; every other value, null
        /// included, yields the retail price.
        /// </summary>
        public decimal GetPrice(string role)
        {
            if (role == "WholeSaleUser")
            {
                return WholeSalePrice;
            }
            else
            {
                return RetailPrice;
            }
        }
    }
}
