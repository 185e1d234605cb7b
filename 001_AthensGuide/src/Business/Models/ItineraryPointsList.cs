/*
 * Links an itinerary to one point id. Neither column has a PrimaryKey attribute, so repeated pairs
 * are not rejected by a key.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("ItineraryPointsList")]
    public class ItineraryPointsList
    {
        public string ItineraryId { get; set; }
        public string ItineraryPointId { get; set; }
    }
}
