/*
 * CompanyExtraCategory table row: _CompanyList's columns plus a string ExtraCategoryId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("CompanyExtraCategory")]
    public class CompanyExtraCategory : _CompanyList
    {
        public string ExtraCategoryId { get; set; }
    }
}
