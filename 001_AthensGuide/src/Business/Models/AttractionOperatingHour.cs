/*
 * AttractionOperatingHour table row: _AttractionList's columns plus a string OperatingHourId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("AttractionOperatingHour")]
    public class AttractionOperatingHour : _AttractionList
    {
        public string OperatingHourId { get; set; }
    }
}
