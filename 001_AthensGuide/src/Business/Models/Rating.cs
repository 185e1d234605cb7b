/*
 * Stores a rating label and its int RatingValue in a given language. The rating is tied to a point
 * through PointType and PointId, which here are both strings.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Rating")]
    public class Rating
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LanguageCode { get; set; }
        public string RatingId { get; set; }
        public string RatingText { get; set; }
        public int RatingValue { get; set; }
        public string PointType { get; set; }
        public string PointId { get; set; }
    }
}
