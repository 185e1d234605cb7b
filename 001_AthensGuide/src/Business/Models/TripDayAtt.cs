using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    /// <summary>
    /// An attraction planned for a trip day; TripDayId is the day of the year.
    /// </summary>
    [Table("TripDayAtt")]
    public class TripDayAtt
    {
        public int TripDayId { get; set; }
        public string LanguageCode { get; set; }
        public int SortOrder { get; set; }
    }
}
