/*
 * Maps the SQLite table ItineraryPoint: rows keyed by Id, each tying a PointId and PointType to an
 * ItinerarydayId at a PointOrder.
 */
using SQLite.Net.Attributes;

namespace DbCreator {
    [TableAttribute("ItineraryPoint")]
    public class ItineraryPoint {
        [PrimaryKey]
        public string Id { get; set; }
        public string PointId { get; set; }
        public string ItinerarydayId { get; set; }
        public int PointOrder { get; set; }
        public string PointType { get; set; }
    }
}
