using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    /// <summary>
    /// Link row joining a hotel to a photo by its integer id.
    /// </summary>
    [Table("HotelPhoto")]
    public class HotelPhoto : _HotelList
    {
        public int PhotoId { get; set; }
    }
}
