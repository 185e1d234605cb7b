/*
 * Two per-language category tables keyed by string Id: Category and CategoryFoodFun.
 * GetCategoryDescription and the trip-day queries read Category.Name by CategoryId, while
 * GetFoodEntertainmentInfoForCategory matches CategoryFoodFun.CategoryId against a category's
 * SubCategories.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Category")]
    public class Category
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LanguageCode { get; set; }

        public int CategoryId { get; set; }
        public string Name { get; set; }
        public int SortOrder { get; set; }
    }
    [Table("CategoryFoodFun")]
    public class CategoryFoodFun
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LanguageCode { get; set; }
        public int CategoryId { get; set; }
        public string Name { get; set; }
        public int SortOrder { get; set; }
        public int BaseCategoryId { get; set; }
        public int SubCategoryId { get; set; }
    }
}
