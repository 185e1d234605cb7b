using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    /// <summary>
    /// Link row joining a hotel to a coupon.
    /// </summary>
    [Table("HotelCoupon")]
    public class HotelCoupon : _HotelList
    {
        public string CouponId { get; set; }
    }
}
