using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    /// <summary>
    /// An activity planned for a trip; Date is the day of the year as text.
    /// </summary>
    [Table("TripActivity")]
    public class TripActivity
    {
        public int TripId { get; set; }
        public string Date { get; set; }
        public int SortOrder { get; set; }
    }
}
