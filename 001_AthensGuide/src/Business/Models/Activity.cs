/*
 * Activity table row for one activity in one language. The string Id is the primary key, while
 * Database queries narrow by LanguageCode and then match ActivityId, as route stops do with ActId.
 * Latitude and Longitude are strings passed to HelperFunctions.DistanceTo in every radius query.
 */
using SQLite.Net.Attributes;
using SQLiteNetExtensions.Attributes;
using AthensGuide.Helpers;
using System.Collections.Generic;

namespace AthensGuide.Business.Models
{
    [Table("Activity")]
    public class Activity
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LanguageCode { get; set; }
        public int ActivityId { get; set; }
        public string Title { get; set; }
        public string OtherTitle { get; set; }

        public string Description { get; set; }
        public string ShortDescription { get; set; }

        public string Longitude { get; set; }
        public string Latitude { get; set; }

        public int AreaId { get; set; }
        public int MainAreaId { get; set; }

        public string LocationId { get; set; }

        public string Access { get; set; }
        public string DrivingDirections { get; set; }
        public string WalkingDirections { get; set; }

        public int MainPhotoId { get; set; }

        public string Url { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }

        public string PriceRange { get; set; }
        public string DateFrom { get; set; }
        public string DateTo { get; set; }

        public int MainCategoryId { get; set; }
        public int SubCategoryId { get; set; }		
        public int AddressId { get; set; }
		public int TotalReviews { get; set; }
		public int IsRecommended { get; set; }
		public float Price { get; set; }
		public bool IsFreeOfCharge { get; set; }
		/// <summary>
		/// Not stored. Route queries replace OperationHoursList with an empty list and pass
		/// Opening, which may be null, to the opening-hours filter.
		/// </summary>
		[Ignore]
		public List<OperatingHour> OperationHoursList { get; set; }
		[Ignore]
		public List<OperatingHour> Opening { get; set; }
		/// <summary>
		/// Not stored. Route queries set it to the last Address row of the language whose Id equals
		/// AddressId.
		/// </summary>
		[Ignore]
		public Address Address { get; set; }
	}
}
