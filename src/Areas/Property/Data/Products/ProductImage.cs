/*
 * Image row tied to a product by ProductId, plus a static list of accepted file extensions.
 */
namespace QuateVio.Areas.Property.Data.Products
{
    public class ProductImage
    {
        /// <summary>
        /// Extensions are lowercase with a leading dot, so any comparison against them must use
        /// that same form.
        /// </summary>
        public static string[] Extensions = new string[] { ".jpg", ".jpeg", ".png" };

        public int Id { get; set; }
        public string ImageName { get; set; }
        public string ImageFileContent { get; set; }
        public string ProductId { get; set; }
        public Product Product { get; set; }
    }
}
