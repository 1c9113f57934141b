/*
 * Carries a brand's id, name and image content as plain strings.
 */
using System.Web;

namespace QuateVio.Areas.User.Dto
{
    public class BrandDto
    {
        public string BrandId { get; set; }

        public string BrandName { get; set; }

        public string ImageFileContent { get; set; }
    }
}
