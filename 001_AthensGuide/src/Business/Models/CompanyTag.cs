/*
 * CompanyTag table row: _CompanyList's columns plus a string TagId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("CompanyTag")]
    public class CompanyTag : _CompanyList
    {
        public string TagId { get; set; }
    }
}
