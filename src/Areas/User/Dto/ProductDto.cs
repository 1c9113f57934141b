/*
 * Flat product view with unit, category and brand given as names, plus image and variation lists.
 * UserProductService fills it through AutoMapper.
 */
using QuateVio.Areas.Property.Data.Products;
using System.Collections.Generic;
using System.Web;

namespace QuateVio.Areas.User.Dto
{
    public class ProductDto
    {
        public string ProductId { get; set; }

        public string ProductName { get; set; }

        public string ProductDescription { get; set; }

        public string ImageFileContent { get; set; }

        public string UnitName { get; set; }

        public string CategoryName { get; set; }

        public string BrandName { get; set; }
        public List<ProductImageDto> ProductImages { get; set; }

        /// <summary>
        /// The list methods in UserProductService use its count to drop products that have no
        /// variations.
        /// </summary>
        public List<ProductVariationDto> ProductVariations { get; set; }
    }
}
