using AthensGuide.Business.Models;

namespace AthensGuide.Helpers
{
    public static class AttractionInfoValues
    {
        /// <summary>
        /// True when the attraction has any contact value to show: phone, fax, e-mail or web site.
        /// </summary>
        public static bool HasValues(Attraction attraction)
        {
            return !string.IsNullOrEmpty(attraction.Phone) || !string.IsNullOrEmpty(attraction.Fax)
                || !string.IsNullOrEmpty(attraction.Email) || !string.IsNullOrEmpty(attraction.Url);
        }
    }
}
