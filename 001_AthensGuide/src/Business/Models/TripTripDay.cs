/*
 * Links a trip to one trip day id in TripTripDay.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("TripTripDay")]
    public class TripTripDay : _TripList
    {
        public string TripDaysId { get; set; }
    }
}
