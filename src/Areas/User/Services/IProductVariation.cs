/*
 * Declares fetching one variation by its id and its product id.
 */
using QuateVio.Areas.Property.Data.Products;

namespace QuateVio.Areas.User.Services
{
    public interface IProductVariation
    {
        ProductVariation GetVariation(int variationId, string productId);
    }
}
