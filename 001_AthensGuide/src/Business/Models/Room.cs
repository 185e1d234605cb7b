/*
 * Describes one hotel room in one language, keyed by a string Id with its own RoomId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Room")]
    public class Room
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LanguageCode { get; set; }
        public string RoomId{ get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
