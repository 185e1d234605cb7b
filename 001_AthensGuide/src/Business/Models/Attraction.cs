/*
 * Attraction table row for one attraction in one language. The string Id is the primary key, while
 * Database queries narrow by LanguageCode and then match AttractionId. Category queries match
 * SubCategoryId against a GeneralCategory's SubCategories, and area filters use MainAreaId.
 * Coordinates are strings passed to HelperFunctions.DistanceTo.
 */
using SQLite.Net.Attributes;
using System.Collections.Generic;

namespace AthensGuide.Business.Models
{
    [Table("Attraction")]
    public class Attraction
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LanguageCode { get; set; }
        public int AttractionId { get; set; }
        public string Title { get; set; }
        public string OtherTitle { get; set; }

        public string Description { get; set; }
        public string ShortDescription { get; set; }

        public string Longitude { get; set; }
        public string Latitude { get; set; }
        public string LocationId { get; set; }
        public int MainCategoryId { get; set; }
        public int SubCategoryId { get; set; }

        public int AreaId { get; set; }
        public int MainAreaId { get; set; }

        public float Rating { get; set; }
        public int TotalReviews { get; set; }
        public int AddressId { get; set; }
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

        public float Price { get; set; }

        public int IsSelected { get; set; }
        public int SelectedOrder { get; set; }

        /// <summary>
        /// GetAttractionsInDistance without a category keeps only rows where this equals 1.
        /// </summary>
        public int IsRecommended { get; set; }

        /// <summary>
        /// The three Ignore properties are not columns. Route queries reset
        /// AttAndOperatingHoursList to an empty list, pass Opening to the hours filter and set
        /// Address from the matching Address row.
        /// </summary>
        [Ignore]
        public List<OperatingHour> AttAndOperatingHoursList { get; set; }
        [Ignore]
        public List<OperatingHour> Opening { get; set; }
        [Ignore]
        public Address Address { get; set; }
	}
}
