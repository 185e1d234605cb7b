/*
 * Links a trip to one hotel id in the TripHotel table.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("TripHotel")]
    public class TripHotel : _TripList
    {
        public string HotelId { get; set; }
    }
}
