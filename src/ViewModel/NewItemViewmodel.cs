/*
 * Bundles an Item string with lists of categories, brands and products so that one view receives
 * them together; nothing here fills them.
 */
using System.Collections.Generic;
using QuateVio.Areas.Property.Data.Products;

namespace QuateVio.ViewModel
{
    public class NewItemViewmodel
    {
        public string Item { get; set; }
        public List<Category> Categories { get; set; }
        public List<Brand> Brands { get; set; }
        public List<Product> Products { get; set; }
    }
}
