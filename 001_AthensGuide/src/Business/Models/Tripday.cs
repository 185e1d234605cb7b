/*
 * Holds one day of a trip, linked by an int TripId and placed by DayOrder. Id is a nullable key
 * without AutoIncrement.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Tripday")]
    public class Tripday
    {
        [PrimaryKey]
        public int? Id { get; set; }
        public int TripId { get; set; }
        public int DayOrder { get; set; }
        public string Notes { get; set; }
        public int StayHotel { get; set; }
    }
}
