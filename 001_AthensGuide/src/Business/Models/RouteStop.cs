/*
 * Stores one stop of a route, linked by RouteId and placed by SortOrder. Each stop has position,
 * travel data to reach it and day and time scheduling. The stop points either at an activity or at
 * an attraction through ActId and IsActivity.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("RouteStop")]
    public class RouteStop
    {
        /// <summary>
        /// Nullable AutoIncrement key; Insert assigns it when the stop is first saved.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }
        public int RouteId { get; set; }
        public int SortOrder { get; set; }
        public string Name { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public int RelatedAttractionId { get; set; }
        public int RelatedBusinessId { get; set; }
        public int MainPhotoId { get; set; }
        /// <summary>
        /// SegmentWaypoints and Polyline are plain text columns, so path data is stored and read
        /// back as opaque strings.
        /// </summary>
        public string SegmentWaypoints { get; set; }
        /// <summary>
        /// A bool column, unlike the int flags used in most other tables.
        /// </summary>
        public bool Visited { get; set; }
        public int Distance { get; set; }
        public int Duration { get; set; }
        public string TravelMode { get; set; }
        public string Polyline { get; set; }
        public string LanguageCode { get; set; }
        /// <summary>
        /// The stop is the activity ActId when set, else the attraction ActId.
        /// </summary>
        public bool IsActivity { get; set; }
        public int ActId { get; set; }
        public int DayId { get; set; }
        /// <summary>
        /// DayId and Day are separate ints, and both are stored.
        /// </summary>
        public int Day { get; set; }
        /// <summary>
        /// A DayNight member name; blank means Day.
        /// </summary>
        public string DayNight { get; set; }
        public int Hour { get; set; }
        public int Minute { get; set; }
        /// <summary>
        /// The Ignore properties below are not columns. After a query they come back null or 0 and
        /// must be filled in by the caller.
        /// </summary>
        [Ignore]
        public Activity Activity { get; set; }
        [Ignore]
        public Attraction Attraction { get; set; }
        [Ignore]
        public Area Area { get; set; }
        [Ignore]
        public int OrderAfterRemoveAttr { get; set; }
        [Ignore]
        public string Time { get; set; }
    }
}
