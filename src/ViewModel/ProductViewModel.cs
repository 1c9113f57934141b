/*
 * Groups one product with category, brand and unit lists for a single view; the lists stay null
 * until the caller sets them.
 */
using System.Collections.Generic;
using QuateVio.Areas.Property.Data.Products;

namespace QuateVio.ViewModel
{
    public class ProductViewModel
    {
        public Product Product { get; set; }
        public List<Category> Categories { get; set; }
        public List<Brand> Brands { get; set; }
        public List<Unit> Units { get; set; }
    }
}
