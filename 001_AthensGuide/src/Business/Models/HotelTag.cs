using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    /// <summary>
    /// Link row joining a hotel to a tag.
    /// </summary>
    [Table("HotelTag")]
    public class HotelTag: _HotelList
    {
        public string TagId { get; set; }
    }
}
