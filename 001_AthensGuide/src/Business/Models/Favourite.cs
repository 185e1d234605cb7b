/*
 * Stores one favourite in the Favourite table, tying a user id to an object, identified by its id
 * and an int type, under a string key.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Favourite")]
    public class Favourite
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string UserId { get; set; }
        public int ObjectId { get; set; }
        public int ObjectType { get; set; }
    }
}
