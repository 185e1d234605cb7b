/*
 * Stores one planned item of a trip day, ordered by Order within TripDayId. Id has no
 * AutoIncrement, so it must be assigned. ObjectId is a string beside the int TourismObjectId.
 * Duraction, with that spelling, is the column name, beside Distance, TravelMode, Polyline and
 * SegmentWaypoints.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("TripdayPlan")]
    public class TripDayPlan
    {
        [PrimaryKey]
        public int Id { get; set; }
        public int TripDayId { get; set; }
        public int Order { get; set; }
        public string ObjectId { get; set; }
        public int TourismObjectId { get; set; }
        public int ObjectType { get; set; }
        public string Title { get; set; }
        public int Duraction { get; set; }
        public int Distance { get; set; }
        public string TravelMode { get; set; }
        public string Polyline { get; set; }
        public string SegmentWaypoints { get; set; }
    }

}
