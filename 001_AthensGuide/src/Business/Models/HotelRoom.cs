using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    /// <summary>
    /// Link row joining a hotel to a room.
    /// </summary>
    [Table("HotelRoom")]
    public class HotelRoom: _HotelList
    {
        public string RoomId { get; set; }
    }
}
