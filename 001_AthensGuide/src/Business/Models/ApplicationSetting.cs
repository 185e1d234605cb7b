/*
 * ApplicationSetting table row: a string Id primary key and its Description text.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("ApplicationSetting")]
    public class ApplicationSetting
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Description { get; set; }
    }
}
