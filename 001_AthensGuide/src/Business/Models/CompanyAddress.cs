/*
 * CompanyAddress table row: _CompanyList's columns plus a string AddressId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("CompanyAddress")]
    public class CompanyAddress : _CompanyList
    {
        public string AddressId { get; set; }
    }
}
