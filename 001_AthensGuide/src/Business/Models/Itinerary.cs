/*
 * Stores one itinerary per row, keyed by a string Id, with its own ItineraryId and a LanguageCode
 * beside it. Distance, Duration, MainPhotoId and AreaId are all held as text, so callers must
 * parse them before any arithmetic or numeric comparison.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Itinerary")]
    public class Itinerary
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LanguageCode { get; set; }
        public string ItineraryId { get; set; }
        public string Title { get; set; }
        public string OtherTitle { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }
        public string Distance { get; set; }
        public string Duration { get; set; }
        public string MapFile { get; set; }
        public string MainPhotoId { get; set; }
        public string AreaId { get; set; }
    }
}
