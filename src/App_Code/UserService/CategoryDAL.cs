/*
 * Reads categories, and the products of one category, through a context owned by each instance; a
 * category id that matches nothing gives null.
 */
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Models;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace QuateVio.Areas.User.Data
{
    public class CategoryDAL : ICategory,ICommon
    {
        readonly ApplicationDbContext _dbContext = new ApplicationDbContext();
        public List<Category> GetCategoriesList()
        {
            return _dbContext.Categories.ToList();
        }

        public Category GetCategory(string id)
        {
            return _dbContext.Categories.Where(c => c.CategoryId == id).FirstOrDefault();
        }

        public List<Product> GetProductsList(string id)
        {
            // A product holds a collection of categories and matches when any of them has the id.
            // Each product appears at most once, with its variations, unit, categories and brand.
            return _dbContext.Products.Include(p => p.ProductVariations).Include(p => p.ProductUnit).Include(p => p.Category).Include(p => p.Brand).Where(p => p.Category.Any(c => c.CategoryId == id) ).ToList();
        }
    }
}
