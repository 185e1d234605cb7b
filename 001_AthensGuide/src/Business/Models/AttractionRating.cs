/*
 * AttractionRating table row: _AttractionList's columns plus a string RatingId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("AttractionRating")]
    public class AttractionRating : _AttractionList
    {
        public string RatingId { get; set; }
    }
}
