using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    /// <summary>
    /// Photo metadata for any object, found by ObjectId and ObjectType.
    /// </summary>
    [Table("Photo")]
    public class Photo
    {
        /// <summary>
        /// The database assigns the key on insert.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        public int ObjectId { get; set; }
        public int ObjectType { get; set; }
        public string LanguageCode { get; set; }
        public int SortOrder { get; set; }
        public string ImageName { get; set; }
        public string ImagePath { get; set; }
        public string ImageText { get; set; }
        public string ImageSource { get; set; }
        public string Copyright { get; set; }
    }
}
