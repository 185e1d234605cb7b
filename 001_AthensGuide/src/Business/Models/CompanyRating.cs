/*
 * CompanyRating table row: _CompanyList's columns plus a string RatingId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("CompanyRating")]
    public class CompanyRating : _CompanyList
    {
        public string RatingId { get; set; }
    }
}
