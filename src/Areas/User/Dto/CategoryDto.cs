/*
 * Carries a category's id, name and image content as plain strings.
 */
using System.Web;

namespace QuateVio.Areas.User.Dto
{
    public class CategoryDto
    {
        public string CategoryId { get; set; }

        public string CategoryName { get; set; }

        public string ImageFileContent { get; set; }

    }
}
