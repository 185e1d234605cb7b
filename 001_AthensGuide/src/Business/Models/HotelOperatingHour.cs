using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    /// <summary>
    /// Link row joining a hotel to its operating hours.
    /// </summary>
    [Table("HotelOperatingHour")]
    public class HotelOperatingHour : _HotelList
    {
        public string OperatingHourId { get; set; }
    }
}
