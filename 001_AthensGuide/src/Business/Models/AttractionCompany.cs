/*
 * AttractionCompany table row: _AttractionList's columns plus a string CompanyId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("AttractionCompany")]
    public class AttractionCompany : _AttractionList
    {
        public string CompanyId { get; set; }
    }
}
