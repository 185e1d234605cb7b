/*
 * Stores one opening period under a string Id: an int Day with HourFrom and HourTo as strings.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("OperatingHour")]
    public class OperatingHour
    {
        [PrimaryKey]
        public string Id { get; set; }
        public int Day { get; set; }
        public string HourFrom { get; set; }
        public string HourTo { get; set; }
    }
}
