/*
 * Gives any class deriving from it a string AreaId property.
 */
namespace AthensGuide.Business.Models
{
    public class _AreaList
    {
        public string AreaId { get; set; }
    }
}
