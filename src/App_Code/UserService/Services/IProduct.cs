using QuateVio.Areas.Property.Data.Products;
using System.Collections.Generic;

namespace QuateVio.Areas.User.Services
{
    public interface IProduct
    {
        Product GetProduct(string id);
        List<Product> GetProductsList(string id);

    }
}
