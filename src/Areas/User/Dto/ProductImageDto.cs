/*
 * Carries one product image's id, name and image content.
 */
using System.Web;

namespace QuateVio.Areas.User.Dto
{
    public class ProductImageDto
    {
        public int Id { get; set; }

        public string ImageName { get; set; }

        public string ImageFileContent { get; set; }
    }
}
