using QuateVio.Areas.Property.Data.Products;
using System.Collections.Generic;

namespace QuateVio.Areas.User.Data
{
    public interface ICategory : ICommon
    {
        List<Category> GetCategoriesList();
        Category GetCategory(string Id);
    }
}
