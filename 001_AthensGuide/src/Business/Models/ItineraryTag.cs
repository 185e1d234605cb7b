/*
 * Links an itinerary to one tag id in ItineraryTag.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("ItineraryTag")]
    public class ItineraryTag: _ItineraryList
    {
        public string TagId { get; set; }
    }
}
