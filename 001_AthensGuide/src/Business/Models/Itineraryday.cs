/*
 * Holds one day of an itinerary with notes. ItineraryId names the parent, and the int DayOrder
 * places the day in sequence, keyed by a string Id.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Itineraryday")]
    public class Itineraryday
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LanguageCode { get; set; }
        public string ItinerarydayId { get; set; }
        public int DayOrder { get; set; }
        public string ItineraryId { get; set; }
        public string Notes { get; set; }
    }
}
