/*
 * Links an itinerary to one category id in ItineraryCategory.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("ItineraryCategory")]
    public class ItineraryCategory: _ItineraryList
    {
        public string CategoryId { get; set; }
    }
}
