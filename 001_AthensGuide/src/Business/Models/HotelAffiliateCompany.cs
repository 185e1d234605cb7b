using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    /// <summary>
    /// Link row joining a hotel to an affiliate company.
    /// </summary>
    [Table("HotelAffiliateCompany")]
    public class HotelAffiliateCompany: _HotelList
    {
        public string CompanyId { get; set; }
    }

}
