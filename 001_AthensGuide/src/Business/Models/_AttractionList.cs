/*
 * Gives any class deriving from it an int AttractionId property.
 */
namespace AthensGuide.Business.Models
{
    public class _AttractionList
    {
        public int AttractionId { get; set; }
    }
}
