/*
 * CompanyCoupon table row: _CompanyList's columns plus a string CouponId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("CompanyCoupon")]
    public class CompanyCoupon : _CompanyList
    {
        public string CouponId { get; set; }
    }
}
