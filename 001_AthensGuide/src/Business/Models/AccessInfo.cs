/*
 * AccessInfo table row keyed by the string Id. All six columns are strings, so Distance and
 * Duration are stored as text, not numbers.
 */
using SQLite.Net.Attributes;


namespace AthensGuide.Business.Models
{
    [Table("AccessInfo")]
    public class AccessInfo
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string AccessInfoId { get; set; }
        public string LanguageCode { get; set; }
        public string TransportMean { get; set; }
        public string Distance { get; set; }
        public string Duration { get; set; }
    }
}
