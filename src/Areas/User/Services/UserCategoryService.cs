/*
 * Exposes categories and a category's products as DTOs, reading through the injected ICategory and
 * mapping with an AutoMapper configuration built once in the constructor. Every method returns
 * null when the store returns null and otherwise maps the result, converting lists element by
 * element. The Product map here matches the one the brand service uses.
 */
using System.Collections.Generic;
using QuateVio.Areas.User.Data;
using AutoMapper;
using QuateVio.Areas.User.Dto;
using System.Linq;
using QuateVio.Areas.Property.Data.Products;

namespace QuateVio.Areas.User.Services
{
    public class UserCategoryService
    {
        private readonly ICategory _category;
        private readonly MapperConfiguration _config;

        public UserCategoryService(ICategory category)
        {
            _category = category;

            _config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Category, CategoryDto>();

                // CategoryName comes from the first entry of the product's Category collection, so
                // a product in several categories shows only that one. UnitName is flattened from
                // ProductUnit.
                cfg.CreateMap<Product, ProductDto>()
                    .ForMember(p => p.CategoryName, name => name.MapFrom(src => src.Category.FirstOrDefault().CategoryName))
                    .ForMember(p => p.UnitName, name => name.MapFrom(src => src.ProductUnit.UnitName));

                cfg.CreateMap<ProductImage, ProductImageDto>();
                cfg.CreateMap<ProductVariation, ProductVariationDto>();
            });
        }
        public List<CategoryDto> GetCategoriesList()
        {
            List<Category> model = _category.GetCategoriesList();
            if (model == null)
                return null;

            IMapper mapper = _config.CreateMapper();
            List<CategoryDto> dtos = mapper.Map<List<Category>, List<CategoryDto>>(model);
            return dtos;
        }

        public CategoryDto GetCategory(string id)
        {
            Category model = _category.GetCategory(id);
            if (model == null)
                return null;
            IMapper mapper = _config.CreateMapper();
            CategoryDto dto = mapper.Map<Category, CategoryDto>(model);
            return dto;
        }
        public List<ProductDto> GetProductsForCategory(string id)
        {
            List<Product> model = _category.GetProductsList(id);
            if (model == null)
                return null;

            IMapper mapper = _config.CreateMapper();
            // An empty product list from the store maps to an empty list rather than to null.
            List<ProductDto> dtos = mapper.Map<List<Product>, List<ProductDto>>(model);
            return dtos;
        }
    }
}
