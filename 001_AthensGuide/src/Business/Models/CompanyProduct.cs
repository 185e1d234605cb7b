/*
 * CompanyProduct table row: _CompanyList's columns plus a string ProductId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("CompanyProduct")]
    public class CompanyProduct : _CompanyList
    {
        public string ProductId { get; set; }
    }
}
