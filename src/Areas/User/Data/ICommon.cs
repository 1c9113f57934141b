/*
 * Declares one lookup returning a product list for a string id.
 */
using QuateVio.Areas.Property.Data.Products;
using System.Collections.Generic;

namespace QuateVio.Areas.User.Data
{
    public interface ICommon
    {
        List<Product> GetProductsList(string id);
    }
}
