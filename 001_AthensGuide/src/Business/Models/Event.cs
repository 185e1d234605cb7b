/*
 * Event table row keyed by the string Id, with LanguageCode and an int EventId as separate
 * columns, plus text, location, price, contact and date columns. Unlike Activity and Attraction,
 * it stores LocationId as an int and carries LocationName, PointId and PointType.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Event")]
    public class Event
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LanguageCode { get; set; }


        public int EventId { get; set; }
        public string Title { get; set; }
        public string OtherTitle { get; set; }

        public string Description { get; set; }
        public string ShortDescription { get; set; }

        public int AddressId { get; set; }
        public int AreaId { get; set; }
        public int MainAreaId { get; set; }

        public int MainCategoryId { get; set; }
        public int SubCategoryId { get; set; }

        public string Longitude { get; set; }
        public string Latitude { get; set; }

        public float Rating { get; set; }
        public int TotalReviews { get; set; }

        public int LocationId { get; set; }
        public string LocationName { get; set; }

        /// <summary>
        /// MinPrice is a float, while PriceRange, DateFrom and DateTo are stored as text.
        /// </summary>
        public float MinPrice { get; set; }

        public string Access { get; set; }
        public string DrivingDirections { get; set; }
        public string WalkingDirections { get; set; }

        public int MainPhotoId { get; set; }

        public string Url { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }

        public string ResponsibleName { get; set; }
        public string ResponsibleEmail { get; set; }

        public string PriceRange { get; set; }
        public string DateFrom { get; set; }
        public string DateTo { get; set; }

        public int IsRecommended { get; set; }
        public string PointId { get; set; }
        public string PointType { get; set; }
        /// <summary>
        /// A bool column, unlike the int IsRecommended flag here and in the other tables.
        /// </summary>
        public bool IsFreeOfCharge { get; set; }
    }
}
