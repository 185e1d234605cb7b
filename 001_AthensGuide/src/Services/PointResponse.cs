/*
 * Small response shapes shared by the activity, company and event responses: coordinates kept as
 * strings, image links, dates, address, category, contact and region details. AddressInfo also
 * maps itself into a business Address row.
 */
using System;

namespace AthensGuide.Services
{
    public class LocationResponse
    {
        public String Longitude { get; set; }
        public String Latitude { get; set; }
    }

    public class ImageInfoResponse
    {
        public String Thumb { get; set; }
        public String Image { get; set; }
    }

    public class DateInfoResponse
    {
        public String Creation { get; set; }
        public String LastModification { get; set; }
    }

    public class AddressInfo
    {
        public String Street { get; set; }
        public String Number { get; set; }
        public String City { get; set; }
        public String ZipCode { get; set; }

        /// <summary>
        /// The row is keyed by pointId and the PointType cast to its int value, so the same numeric
        /// id under two point types gives two separate rows. City is not copied.
        /// </summary>
        public Business.Models.Address GetDataAddress(string languageCode, int pointId, Helpers.Constants.PointType pointType)
        {
            return new Business.Models.Address()
            {
                LanguageCode = languageCode,
                ObjectType = (int) pointType,
                ObjectId = pointId,
                Number = Number,
                Street = Street,
                Postal = ZipCode
            };
        }
    }

    public class CategoryInfo
    {
        public int CategoryId { get; set; }
        public int SubcategoryId { get; set; }
        public String Subcategory { get; set; }
        public String Category { get; set; }
        public String ClassName { get; set; }
    }

    public class ContactInfo
    {
        public String Email { get; set; }
        public String Fax { get; set; }
        public String WebSite { get; set; }
    }

    /// <summary>
    /// RegionId is the value copied into AreaId by the Get... mapping methods.
    /// </summary>
    public class RegionInfo
    {
        public String Region { get; set; }
        public String RegionGuid { get; set; }
        public int RegionId { get; set; }
    }
}
