using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    /// <summary>
    /// An image assigned to the hotels of a route, per language.
    /// </summary>
    [Table("HotelAssignedImage")]
    public class HotelAssignedImage
    {
        public string LanguageCode { get; set; }
    }
}
