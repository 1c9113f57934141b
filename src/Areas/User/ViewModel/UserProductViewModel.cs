/*
 * Pairs one product with the single variation shown for it in a listing.
 */
using QuateVio.Areas.User.Dto;

namespace QuateVio.Areas.User.ViewModel
{
    public class UserProductViewModel
    {
        public ProductDto Product { get; set; }
        public ProductVariationDto Variation { get; set; }
    }
}
