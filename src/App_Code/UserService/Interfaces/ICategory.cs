/*
 * Contract for reading all categories, one category by id, and its products.
 */
using QuateVio.Areas.Property.Data.Products;
using System.Collections.Generic;

namespace QuateVio.Areas.User.Data
{
    public interface ICategory
    {
        List<Category> GetCategoriesList();
        Category GetCategory(string id);
        List<Product> GetProductsList(string id);
    }
}
