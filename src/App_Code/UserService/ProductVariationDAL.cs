/*
 * Looks up one product variation by its id within a given product.
 */
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Areas.User.Services;
using QuateVio.Models;
using System.Linq;
using System.Web;

namespace QuateVio.Areas.User.Data
{
    public class ProductVariationDAL : IProductVariation
    {
        readonly ApplicationDbContext _dbContext = new ApplicationDbContext();
        public ProductVariation GetVariation(int variationId,string productId)
        {
            // Both ids must match, so a variation id that belongs to another product yields null.
            return _dbContext.ProductVariations.Where(pv => pv.ProductVariationId == variationId && pv.ProductId == productId).FirstOrDefault();
        }
    }
}
