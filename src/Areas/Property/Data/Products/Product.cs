/*
 * Product record tied to a Unit and a Brand by key and navigation pairs, to categories through a
 * collection, and to its images and variations through lists. The static GetModel builds the view
 * model used to edit a product.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using QuateVio.Models;
using QuateVio.ViewModel;
using System.Linq;
using QuateVio.Areas.Property.Data.Products;

namespace QuateVio.Areas.Property.Data.Products
{
    public class Product
    {
        public Product()
        {
            Category = new HashSet<Category>();
        }

        [Required]
        [Display(Name =("Id"))]
        public string ProductId { get; set; }

        [Required(ErrorMessage="please enter product name")]
        [Display(Name = "Name")]
        public string ProductName { get; set; }

        [Required(ErrorMessage = "please enter the description")]
        [Display(Name = "Description")]
        public string ProductDescription { get; set; }

        public string ImageFileContent { get; set; }

        [Display(Name = "Unit")]
        [Required(ErrorMessage = "Please select the Unit")]
        public int UnitId{ get; set; }
        /// <summary>
        /// ProductUnit and Brand are navigation properties for the UnitId and BrandId keys above.
        /// Changing one of them without the other can leave the pair out of step.
        /// </summary>
        public Unit ProductUnit { get; set; }

        public virtual ICollection <Category> Category { get; set; }

        [Display(Name = "Brand")]
        [Required(ErrorMessage = "Please select the Brand")]
        public string BrandId { get; set; }
        public Brand Brand { get; set; }

        public List<ProductImage> ProductImages { get; set; }
        public List<ProductVariation> ProductVariations { get; set; }

        /// <summary>
        /// Builds the view model in three queries, each loading a whole table: categories, brands
        /// and units. A null product becomes a fresh Product, so the view always gets a non-null
        /// instance.
        /// </summary>
        public static ProductViewModel GetModel(ApplicationDbContext dbContext, Product product)
        {
            var viewModel = new ProductViewModel
            {
                Product = product ?? new Product(),
                Categories = dbContext.Categories.ToList(),
                Brands= dbContext.Brands.ToList(),
                Units = dbContext.Units.ToList()
            };
            return viewModel;
        }

        public bool NewProductIndicator { get; set; }
    }
}
