/*
 * Declares a service class that has no members.
 */
using QuateVio.Areas.User.Data;
using System.Web;

namespace QuateVio.Areas.User.Services
{
    public class UserProductImageService
    {
    }
}
