/*
 * Carries a unit's id, name and description.
 */
using System.Web;

namespace QuateVio.Areas.User.Dto
{
    public class UnitDto
    {
        public int UnitId { get; set; }

        public string UnitName { get; set; }

        public string Description { get; set; }
    }
}
