/*
 * Describes one hotel as a row of the Hotel table, with text, location, price, rating, contact and
 * stay details. The string Id is the primary key. The numeric HotelId and the LanguageCode are
 * ordinary columns beside it. Properties marked Ignore are not stored, so they hold only what is
 * set after loading. Amenities is rebuilt from AmenityIds on every read.
 */
using SQLite.Net.Attributes;
using System.Collections.Generic;
using System.Linq;
using AthensGuide.Helpers;

namespace AthensGuide.Business.Models
{
    [Table("Hotel")]
    public class Hotel
    {
        /// <summary>
        /// Id is the key, while HotelId is a separate int column, so the two must not be confused
        /// in queries.
        /// </summary>
        [PrimaryKey]
        public string Id { get; set; }
        public int HotelId { get; set; }
        public string LanguageCode { get; set; }
        public string Title { get; set; }
        public string ShortDescription { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Coordinates are strings and must be parsed before any distance maths.
        /// </summary>
        public string Longitude { get; set; }
        public string Latitude { get; set; }
        public int MainCategoryId { get; set; }
        public int SubCategoryId { get; set; }
        public int LocationId { get; set; }
        public float Reputation { get; set; }
        public int Stars { get; set; }
        public float Price { get; set; }
        public int AreaId { get; set; }
        public int MainAreaId { get; set; }
        public string BookingUrl { get; set; }
        public string ContactPerson { get; set; }
        public int TotalReviews { get; set; }
        public int HasCoupons { get; set; }
        public int AddressId { get; set; }
        public string AccessDirections { get; set; }
        public string CheckInTime { get; set; }
        public string CheckOutTime { get; set; }
        public int MainPhotoId { get; set; }
        public string Url { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
        public string ResponsiblePerson { get; set; }
        public int IsRecommended { get; set; }
        /// <summary>
        /// Raw text form of the amenity ids; Amenities is the parsed view.
        /// </summary>
        public string AmenityIds { get; set; }
        /// <summary>
        /// Nullable, so a hotel may have no company.
        /// </summary>
        public int? CompanyId { get; set; }
        /// <summary>
        /// Scale bounds for the detail page, taken over the whole Hotel table.
        /// </summary>
        [Ignore]
        public double MaxStars { get; set; }
        /// <summary>
        /// Like MaxStars, these bounds are not columns and stay 0 unless filled after a query.
        /// </summary>
        [Ignore]
        public int MinPricePoi { get; set; }
        [Ignore]
        public int MaxPricePoi { get; set; }
        [Ignore]
        public int MinRatingPoi { get; set; }
        [Ignore]
        public int MaxRatingPoi { get; set; }
        /// <summary>
        /// Parses AmenityIds with CommaSepStringToList and drops repeats with Distinct, which keeps
        /// first-seen order. Ids that parse to 3, 5, 3 give 3, 5. Each read builds a new list, so
        /// changes to the returned list are not written back to AmenityIds.
        /// </summary>
        public List<int> Amenities
        {
            get { return HelperFunctions.CommaSepStringToList(this.AmenityIds).Distinct().ToList(); }
        }
    }
}
