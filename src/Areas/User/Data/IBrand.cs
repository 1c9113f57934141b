using QuateVio.Areas.Property.Data.Products;
using System.Collections.Generic;

namespace QuateVio.Areas.User.Data
{
    public interface IBrand : ICommon
    {
        List<Brand> GetBrandsList();
        Brand GetBrand(string Id);
    }
}
