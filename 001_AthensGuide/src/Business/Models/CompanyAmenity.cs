/*
 * CompanyAmenity table row: _CompanyList's columns plus a string AmenityId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("CompanyAmenity")]
    public class CompanyAmenity : _CompanyList
    {
        public string AmenityId { get; set; }
    }
}
