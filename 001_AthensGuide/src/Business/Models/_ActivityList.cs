/*
 * Gives any class deriving from it an int ActivityId property.
 */
namespace AthensGuide.Business.Models
{
    public class _ActivityList
    {
        public int ActivityId { get; set; }
    }
}
