/*
 * Holds one product together with a list of categories for a single view.
 */
using System.Collections.Generic;
using QuateVio.Areas.Property.Data.Products;

namespace QuateVio.ViewModel
{
    public class CategoryProductViewModel
    {
        public Product Product { get; set; }
        public List<Category> Categories { get; set; }
    }
}
