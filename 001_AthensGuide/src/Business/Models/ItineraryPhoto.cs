/*
 * Links an itinerary to one photo id, held as a string.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("ItineraryPhoto")]
    public class ItineraryPhoto :_ItineraryList
    {
        public string PhotoId{ get; set; }
    }
}
