/*
 * Stores one user trip under a manually set int Id. Dates, origin coordinates and flight info are
 * all kept as strings. MyTripId exposes the same number under another name.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Trip")]
    public class Trip
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string UserId { get; set; }
        public string Origin { get; set; }
        public string ArrivalDate { get; set; }
        public int Duration { get; set; }
        public string DateTo { get; set; }
        public string OriginLat { get; set; }
        public string OriginLong { get; set; }
        public string FlightInfo { get; set; }
        /// <summary>
        /// Read-only alias of Id, with no backing field of its own.
        /// </summary>
        public int MyTripId
        {
            get { return Id; }
        }
    }
}
