/*
 * Declares product reads: all products, products filtered by a key, and one by id.
 */
using QuateVio.Areas.Property.Data.Products;
using System.Collections.Generic;

namespace QuateVio.Areas.User.Services
{
    public interface IProduct
    {
        List<Product> GetProductsList();
        List<Product> GetProductsList(string key);
        Product GetProduct(string id);
    }
}
