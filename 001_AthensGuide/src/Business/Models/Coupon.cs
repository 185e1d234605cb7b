/*
 * Maps the Coupons table, whose name differs from the class, and is keyed by Barcode rather than
 * an Id column. Each stored row therefore stands for one barcode, and a second insert with the
 * same Barcode breaks the primary key. Besides UserId and related ids, it holds the coupon's
 * definition columns and allocation counts.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Coupons")]
    public class Coupon
    {
        [PrimaryKey]
        public string Barcode { get; set; }

        public string UserId { get; set; }
        public string Title { get; set; }
        public int HotelId { get; set; }
        public int PhotoId { get; set; }
        public int RelatedCompanyId { get; set; }
        /// <summary>
        /// The validity and redemption dates are kept as strings, not DateTime.
        /// </summary>
        public string ValidFrom { get; set; }
        public string ValidUntil { get; set; }
        public string RedemptionDate { get; set; }

        /// <summary>
        /// Start Coupon Table
        /// </summary>
        public string LanguageCode { get; set; }
        public string CouponId { get; set; }
        public string OfferCategoryId { get; set; }
        public string Description { get; set; }
        public string Value { get; set; }
        public string Discount { get; set; }
        public int InitialNumber { get; set; }
        public int NumberPerDay { get; set; }
        public int NumberPerUser { get; set; }
        public int CouponNumberAfterAllocations { get; set; }
        public int CouponPersonNumber { get; set; }
        public int IsActive { get; set; }
    }
}
