using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    /// <summary>
    /// CompanyOperatingHours table row: _CompanyList's columns plus a string OperatingHourId.
    /// </summary>
    [Table("CompanyOperatingHours")]
    public class CompanyOperatingHours : _CompanyList
    {
        public string OperatingHourId { get; set; }
    }
}
