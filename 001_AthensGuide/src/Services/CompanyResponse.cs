/*
 * The company response shape from the web service, plus GetCompany, which maps it into the
 * business Company model. Unlike activities and events, the category, sub-category and base
 * category ids come in as parameters, and CategoryInfo is not read at all. Nested info objects may
 * be null. Each is checked, and a missing one yields an empty string or 0.
 */
using System;
using System.Collections.Generic;

namespace AthensGuide.Services
{
    public class CompanyResponse
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Abstract { get; set; }
        public LocationResponse Location { get; set; }
        public ContactInfo ContactInfo { get; set; }
        public RegionInfo RegionInfo { get; set; }
        public CategoryInfo CategoryInfo { get; set; }
        public ImageInfoResponse ImageInfo { get; set; }
        public AddressInfo AddressInfo { get; set; }
        public bool IsRecommended { get; set; }
        public string DateInfo { get; set; }

        public string ContentId { get; set; }
        public string BusinessGuid { get; set; }
        public float Price { get; set; }
        public String DateFrom { get; set; }
        public String DateUntil { get; set; }
        public string ObjectType { get; set; }
        public string AdditionalPhotos { get; set; }
        public string RelatedActivities { get; set; }
        public string RelatedObjects { get; set; }
        public string Importance { get; set; }
        public string ObjectTags { get; set; }

        /// <summary>
        /// The parameter order is addressId then photoId, and all the id parameters are ints, so a
        /// swapped argument still compiles. Id is built from languageCode and the service Id, and
        /// CompanyId keeps the raw service Id. IsRecommended is stored as 1 or 0.
        /// </summary>
        public Business.Models.Company GetCompany(string languageCode, int addressId, int photoId, int categoryId, int subcategoryId, int baseCategoryId,List<Business.Models.Area> areas)
        {
            return new Business.Models.Company()
            {
                Id = Helpers.Constants.GetEntityIdFormat(languageCode, Id),
                CompanyId = Id,
                LanguageCode = languageCode,
                Title = Name,
                Description = Description,
                ShortDescription = Abstract,
                Price = Price,
                CategoryId = categoryId,
                SubCategoryId = subcategoryId,
                BaseCategoryId = baseCategoryId,
                Longitude = Location != null ? Location.Longitude : String.Empty,
                Latitude = Location != null ? Location.Latitude : String.Empty,
                AreaId = RegionInfo != null ? RegionInfo.RegionId : 0,
                MainAreaId = Helpers.Constants.GetMainAreaId(areas,RegionInfo), 
                AddressId = addressId,
                MainPhotoId = photoId,
                Url = ContactInfo != null ? ContactInfo.WebSite : String.Empty,
                Phone = ContactInfo != null ? ContactInfo.Fax : String.Empty,
                Email = ContactInfo != null ? ContactInfo.Email : String.Empty,
                IsRecommended = IsRecommended ? 1 : 0 //if bool = 1 else 0
            };
        }
    }

}
