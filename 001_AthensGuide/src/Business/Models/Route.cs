/*
 * Stores one user route. The int Id is a primary key without AutoIncrement, so callers must assign
 * it. IsPublic is an int flag.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Route")]
    public class Route
    {
        [PrimaryKey]
        public int Id { get; set; }
        public string UserId { get; set; }
        public int IsPublic { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public int MainPhotoId { get; set; }
    }
}
