/*
 * Names one subcategory in one language under a string Id. CategoryId ties it to a parent
 * category, and SortOrder orders it.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("SubCategory")]
    public class SubCategory
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Name { get; set; }
        public string LanguageCode { get; set; }
        public int SubCategoryId { get; set; }
        public int SortOrder { get; set; }
        public int CategoryId { get; set; }
    }
}
