/*
 * Holds only a user's Id string.
 */
namespace QuateVio.Models
{
    public class ApplicationUser
    {
        public string Id { get; set; }
    }
}
