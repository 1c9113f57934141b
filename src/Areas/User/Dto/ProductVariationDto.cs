/*
 * Carries one product variation's name, value, stock and prices, and picks a price by role.
 */
using System.Web;

namespace QuateVio.Areas.User.Dto
{
    public class ProductVariationDto
    {
        public int ProductVariationId { get; set; }

        public string ProductVariationName { get; set; }

        public string ProductVariationValue { get; set; }

        public float RetailPrice { get; set; }

        public float WholeSalePrice { get; set; }

        public float Price { get; set; }

        public int Quantity { get; set; }

        public bool IsInStock { get; set; }

        /// <summary>
        /// Only the exact, case-sensitive role "WholeSaleUser" gets the wholesale price. Any other
        /// role, including null, gets the retail price, and Price is not consulted.
        /// </summary>
        public float GetPrice(string role)
        {
            if(role == "WholeSaleUser")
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
