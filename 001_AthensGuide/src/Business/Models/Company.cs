/*
 * Company table row for one company in one language, keyed by the string Id. Database queries
 * narrow by LanguageCode and match CompanyId against id lists. It also holds text columns such as
 * Vat, Doy, Gemi and the responsible person's name and email.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Company")]
    public class Company
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string LanguageCode { get; set; }

        public int CompanyId { get; set; }
        public string Title { get; set; }

        /// <summary>
        /// Category and family queries match SubCategoryId against a GeneralCategory's
        /// SubCategories. CategoryId and BaseCategoryId are not read there.
        /// </summary>
        public int CategoryId { get; set; }
        public int SubCategoryId { get; set; }
        public int BaseCategoryId { get; set; }

        public float Price { get; set; }

        public string OtherTitle { get; set; }

        /// <summary>
        /// Stored as text and passed to HelperFunctions.DistanceTo in each radius query.
        /// </summary>
        public string Longitude { get; set; }
        public string Latitude { get; set; }

        public int MainPhotoId { get; set; }

        public float Rating { get; set; }
        public int TotalReviews { get; set; }

        public string Description { get; set; }
        public string ShortDescription { get; set; }

        public string ContactPhones { get; set; }

        public string Url { get; set; }
        public string Email { get; set; }

        public string LocationId { get; set; }
        /// <summary>
        /// Family filters match the user's area picks against MainAreaId, not AreaId.
        /// </summary>
        public int AreaId { get; set; }
        public int MainAreaId { get; set; }

        public int AddressId { get; set; }
        public int IsRecommended { get; set; }

        public string Access { get; set; }
        public string DrivingDirections { get; set; }
        public string WalkingDirections { get; set; }

        public string Vat { get; set; }
        public string CompanyName { get; set; }
        public string Doy { get; set; }
        public string Gemi { get; set; }
        public string BasicActivity { get; set; }
        public string Phone { get; set; }

        public string ResponsibleName { get; set; }
        public string ResponsibleEmail { get; set; }
        public string CompanyAddress { get; set; }
        public string CompanyArea { get; set; }
        public string CompanyPostal { get; set; }
    }
}
