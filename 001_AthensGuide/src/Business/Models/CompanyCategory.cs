/*
 * CompanyCategory table row: _CompanyList's columns plus a string CategoryId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("CompanyCategory")]
    public class CompanyCategory : _CompanyList
    {
        public string CategoryId { get; set; }
    }
}
