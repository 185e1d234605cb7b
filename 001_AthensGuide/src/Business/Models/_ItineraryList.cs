/*
 * Supplies the ItineraryId, a string, stored by every itinerary link table.
 */
namespace AthensGuide.Business.Models
{
    public class _ItineraryList
    {
        public string ItineraryId { get; set; }
    }
}
