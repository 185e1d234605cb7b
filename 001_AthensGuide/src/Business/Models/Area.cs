/*
 * Area table row for one area in one language, keyed by the string Id. Route queries match its int
 * AreaId against a stop item's AreaId within the language. MainPhotoId is text here, although
 * Activity and Attraction store it as an int.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Area")]
    public class Area
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LanguageCode { get; set; }
        public int AreaId { get; set; }
        public string Title { get; set; }
        public string SubTitle { get; set; }
        public string Description { get; set; }
        public string ShortDescription { get; set; }

        public string AreaShape { get; set; }

        public string AccessViaTransportMeans { get; set; }
        public string DrivingDirections { get; set; }
        public string WalkingDirections { get; set; }

        public string MainPhotoId { get; set; }

        public int IsMainArea { get; set; }
        public int MainAreaId { get; set; }
    }
}
