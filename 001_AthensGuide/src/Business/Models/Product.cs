/*
 * Describes one product in a given language, keyed by a string Id. Every column is a string,
 * including ViewOrder, PriceRange and HasCoupon. Any ordering on ViewOrder therefore compares
 * text, where "10" sorts before "9".
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Product")]
    public class Product
    {
         [PrimaryKey]
        public string Id { get; set; }
        public string LanguageCode { get; set; }
        public string ProductId { get; set; }
        public string Title { get; set; }
        public string MainPhotoId { get; set; }
        public string ShortDescription { get; set; }
        public string Description { get; set; }
        public string ViewOrder { get; set; }
        public string PriceRange { get; set; }
        public string HasCoupon { get; set; }
        public string CompanyId { get; set; }
    }
}
