/*
 * Reads one product by id, all products, or products whose name contains a key. Each query
 * eager-loads a different set of relations.
 */
using QuateVio.Areas.Property.Data.Products;
using QuateVio.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace QuateVio.Areas.User.Data
{
    public class ProductDAL : Services.IProduct
    {
        readonly ApplicationDbContext _dbContext = new ApplicationDbContext();


        public Product GetProduct(string id)
        {
            // Loads variations, images, categories, brand and unit; null when no product has the
            // id.
            return _dbContext.Products.Include(p => p.ProductVariations).Include(p => p.ProductImages).Include(p => p.Category).Include(p => p.Brand).Include(p => p.ProductUnit).Where(p => p.ProductId == id).FirstOrDefault();
        }
        public List<Product> GetProductsList()
        {
           return _dbContext.Products.Include(p => p.ProductVariations).Include(p => p.ProductImages).Include(p=>p.Brand).ToList();
        }
        public List<Product> GetProductsList(string key)
        {
            // Substring match on ProductName; brand, categories and unit are not eager-loaded
            // here.
            return _dbContext.Products.Include(p => p.ProductVariations).Include(p => p.ProductImages).Where(p => p.ProductName.Contains( key)).ToList();
        }
    }
}
