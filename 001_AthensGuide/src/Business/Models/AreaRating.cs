/*
 * AreaRating table row: _AreaList's columns plus a string RatingId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("AreaRating")]
    public class AreaRating : _AreaList
    {
        public string RatingId { get; set; }

    }
}
