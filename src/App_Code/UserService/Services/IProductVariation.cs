using QuateVio.Areas.Property.Data.Products;
using System.Web;

namespace QuateVio.Areas.User.Services
{
    public interface IProductVariation
    {
        ProductVariation GetVariation(int variationId, string productId);
    }
}
