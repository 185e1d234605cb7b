/*
 * Keeps one review with rating, pros, cons, text and travel month and year. Id is a nullable
 * AutoIncrement key that Insert fills in, while ReviewId is a separate int. PointId and PointType
 * are ints here, unlike in Rating, and IsSynced is an int flag.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Review")]
    public class Review
    {
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }
        public int ReviewId { get; set; }
        public float Rating { get; set; }
        public string Title { get; set; }
        public string Cons { get; set; }
        public string Pros { get; set; }
        public string ReviewText { get; set; }
        public int TravelMonth { get; set; }
        public int TravelYear { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public int PointId { get; set; }
        public int PointType { get; set; }
        public int IsSynced { get; set; }
    }
}
