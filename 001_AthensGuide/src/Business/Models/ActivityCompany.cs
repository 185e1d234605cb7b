/*
 * ActivityCompany table row: _ActivityList's columns plus a string CompanyId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("ActivityCompany")]
    public class ActivityCompany : _ActivityList
    {
        public string CompanyId { get; set; }
    }
}
