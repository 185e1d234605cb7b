/*
 * Links an itinerary to one rating id in ItineraryRating.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("ItineraryRating")]
    public class ItineraryRating: _ItineraryList
    {
        public string RatingId { get; set; }
    }
}
