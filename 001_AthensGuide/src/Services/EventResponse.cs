/*
 * Response shapes for events, plus GetEvent, which maps one response into the business Event
 * model. The caller passes the language code, the address id and photo id already stored, and the
 * area list for resolving the main area. The category ids are read from CategoryInfo when it is
 * present, and 0 is used otherwise. Every nested info object is null-checked before use.
 */
using System;
using System.Collections.Generic;

namespace AthensGuide.Services
{
    /// <summary>
    /// Deserialization target for a list of events, built on ListReponseBase with EventResponse
    /// items.
    /// </summary>
    public class EventsListResponse : ListReponseBase<EventResponse>
    {
    }

    public class EventResponse
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public AddressInfo AddressInfo { get; set; }
        public ContactInfo ContactInfo { get; set; }
        public RegionInfo RegionInfo { get; set; }
        public CategoryInfo CategoryInfo { get; set; }
        public LocationResponse Location { get; set; }
        public ImageInfoResponse ImageInfo { get; set; }
        public float MinPrice { get; set; }
        public String StartDate { get; set; }
        public String DateFrom { get; set; }
        public String EndDate { get; set; }
        public String DateUntil { get; set; }
        public float Price { get; set; }
        public bool IsRecommended { get; set; }
        public String ObjectType { get; set; }
        public String DetailedPricing { get; set; }
        public String Abstract { get; set; }
        public String DateInfo { get; set; }
        public String AdditionalPhotos { get; set; }
        public String LocationName { get; set; }
        public string ContentId { get; set; }
        public string Importance { get; set; }
        public string ObjectTags { get; set; }
        public string RelatedObjects { get; set; }

        /// <summary>
        /// DateFrom and DateTo are taken from StartDate and EndDate. The response's own DateFrom
        /// and DateUntil are not read. Only MinPrice is copied, and Price is not. Id is built from
        /// languageCode and the service Id, and EventId keeps the raw service Id.
        /// </summary>
        public Business.Models.Event GetEvent(string languageCode, int addressId, int photoId,List<Business.Models.Area> areas)
        {
            return new Business.Models.Event()
            {
                Id = Helpers.Constants.GetEntityIdFormat(languageCode, Id),
                EventId = Id,
                LanguageCode = languageCode,
                Title = Name,
                Description = Description,
                ShortDescription = Abstract,
                AddressId = addressId,
                AreaId = RegionInfo != null ? RegionInfo.RegionId : 0,
                MainAreaId = Helpers.Constants.GetMainAreaId(areas,RegionInfo),
                MainCategoryId = CategoryInfo != null ? CategoryInfo.CategoryId : 0,
                SubCategoryId = CategoryInfo != null ? CategoryInfo.SubcategoryId : 0,
                Longitude = Location != null ? Location.Longitude : String.Empty,
                Latitude = Location != null ? Location.Latitude : String.Empty,
                MainPhotoId = photoId,
                DateFrom = StartDate,
                DateTo = EndDate,
                MinPrice = MinPrice,
                Url = ContactInfo != null ? ContactInfo.WebSite : String.Empty,
                Phone = ContactInfo != null ? ContactInfo.Fax : String.Empty,
                Email = ContactInfo != null ? ContactInfo.Email : String.Empty,
                IsRecommended = IsRecommended ? 1 : 0 //if bool = 1 else 0
            };
        }
    }
}
