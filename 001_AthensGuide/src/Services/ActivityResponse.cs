/*
 * Response shapes for activities as the web service returns them, plus GetActivity, which maps one
 * response into the business Activity model. The caller supplies the language code, the photo id
 * and address id already stored for this activity, and the area list used to resolve the main
 * area. Each nested info object may be missing: every access is guarded, and a missing one becomes
 * an empty string or 0.
 */
using System;
using System.Collections.Generic;

namespace AthensGuide.Services
{
    /// <summary>
    /// Deserialization target for a list of activities, built on ListReponseBase with
    /// ActivityResponse items.
    /// </summary>
    public class ActivitiesListResponse : ListReponseBase<ActivityResponse>
    {
    }

    public class ActivityResponse
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Abstract { get; set; }
        public string Description { get; set; }
        public LocationResponse Location { get; set; }
        public AddressInfo AddressInfo { get; set; }
        public ContactInfo ContactInfo { get; set; }
        public RegionInfo RegionInfo { get; set; }
        public CategoryInfo CategoryInfo { get; set; }
        public ImageInfoResponse ImageInfo { get; set; }
        public List<ActivityRelatedAttraction> RelatedAttractions { get; set; }
        public bool IsRecommended { get; set; }
        public String ObjectType { get; set; }
        public float Price { get; set; }
        public String DateInfo { get; set; }
        public String AdditionalPhotos { get; set; }
        public String DateFrom { get; set; }
        public String DateUntil { get; set; }
        public string Importance { get; set; }
        public string ObjectTags { get; set; }
        public string RelatedObjects { get; set; }
        public string ContentId { get; set; }

        /// <summary>
        /// The parameter order is photoId then addressId, the reverse of GetEvent and GetCompany.
        /// Both are ints, so swapping them still compiles. Id combines languageCode and the service
        /// Id through GetEntityIdFormat, while ActivityId keeps the raw service Id. Only the fields
        /// listed here are copied. AddressInfo and ImageInfo are not read, because their stored ids
        /// come in as parameters.
        /// </summary>
        public Business.Models.Activity GetActivity(string languageCode, int photoId, int addressId, List<Business.Models.Area> areas)
        {
            return new Business.Models.Activity()
            {
                Id = Helpers.Constants.GetEntityIdFormat(languageCode, Id),
                LanguageCode = languageCode,
                ActivityId = Id,
                MainPhotoId = photoId,
                AddressId = addressId,
                Title = Name,
                Description = Description,
                ShortDescription = Abstract,
                AreaId = RegionInfo != null ? RegionInfo.RegionId : 0,
                MainAreaId = Helpers.Constants.GetMainAreaId(areas,RegionInfo),
                Latitude = Location != null ? Location.Latitude : String.Empty,
                Longitude = Location != null ? Location.Longitude : String.Empty,
                Email = ContactInfo != null ? ContactInfo.Email : String.Empty,
                Url = ContactInfo != null ? ContactInfo.WebSite : String.Empty,
                Phone = ContactInfo != null ? ContactInfo.Fax : String.Empty,
                MainCategoryId = CategoryInfo != null ? CategoryInfo.CategoryId : 0,
                SubCategoryId = CategoryInfo != null ? CategoryInfo.SubcategoryId : 0,
                DateFrom = DateFrom,
                DateTo = DateUntil,
                Price = Price,
                IsRecommended = IsRecommended ? 1 : 0 //if bool = 1 else 0
            };
        }
    }

    /// <summary>
    /// A related attraction reference. SortOrder is nullable, so a missing value stays null rather
    /// than becoming 0.
    /// </summary>
    public class ActivityRelatedAttraction
    {
        public int Id { get; set; }
        public int? SortOrder { get; set; }
    }
}
