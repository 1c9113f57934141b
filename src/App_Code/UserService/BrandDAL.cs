/*
 * Reads brands, and the products of one brand, through an Entity Framework context that each
 * instance creates for itself; a brand id that matches nothing gives null.
 */
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Models;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace QuateVio.Areas.User.Data
{
    public class BrandDAL : IBrand, ICommon
    {
        readonly ApplicationDbContext _dbContext = new ApplicationDbContext();
        public List<Brand> GetBrandsList()
        {
            return _dbContext.Brands.ToList();
        }

        public Brand GetBrand(string id)
        {
            return _dbContext.Brands.Where(b => b.BrandId == id).FirstOrDefault();
        }

        public List<Product> GetProductsList(string id)
        {
            // Each product comes with its variations, unit, categories and brand in the same
            // query. An unknown brand id gives an empty list.
            return _dbContext.Products.Include(p => p.ProductVariations).Include(p => p.ProductUnit).Include(p => p.Category).Include(p => p.Brand).Where(p => p.BrandId == id).ToList();
        }
    }
}
