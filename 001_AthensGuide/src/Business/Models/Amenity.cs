/*
 * Amenity table row keyed by string Id, holding AmenityId and Title for each LanguageCode.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Amenity")]
    public class Amenity
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LanguageCode { get; set; }
        public string AmenityId { get; set; }
        public string Title { get; set; }
    }
}
