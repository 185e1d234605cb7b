/*
 * The class Tags maps to the Tag table, storing one Title per string Id.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Tag")]
    public class Tags
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Title { get; set; }
    }
}
