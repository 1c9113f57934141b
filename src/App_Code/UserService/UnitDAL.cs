/*
 * Declares a class with no members, state or queries.
 */
using System.Web;

namespace QuateVio.Areas.User.Data
{
    public class UnitDAL
    {
    }
}
