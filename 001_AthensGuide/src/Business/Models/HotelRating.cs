using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    /// <summary>
    /// Link row joining a hotel to a rating.
    /// </summary>
    [Table("HotelRating")]
    public class HotelRating: _HotelList
    {
        public string RatingId { get; set; }
    }
}
