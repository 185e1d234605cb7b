/*
 * Names one product category in one language, under a string Id with the category's own
 * ProductCategoryId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("ProductCategory")]
    public class ProductCategory
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LanguageCode { get; set; }
        public string ProductCategoryId { get; set; }
        public string Title { get; set; }
    }
}
