/*
 * Contract for reading all brands, one brand by id, and a brand's products.
 */
using QuateVio.Areas.Property.Data.Products;
using System.Collections.Generic;

namespace QuateVio.Areas.User.Data
{
    public interface IBrand
    {
        List<Brand> GetBrandsList();
        Brand GetBrand(string id);
        List<Product> GetProductsList(string id);

    }
}
