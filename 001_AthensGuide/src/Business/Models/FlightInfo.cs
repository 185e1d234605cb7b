/*
 * Caches details for one flight in the FlightInfo table. The flight number is the primary key, so
 * each FlightNb has at most one row. Times are kept as strings, and FlightStops is an int count.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("FlightInfo")]
    public class FlightInfo
    {
        [PrimaryKey]
        public string FlightNb { get; set; }
        public string FlightDeparture { get; set; }
        public string FlightArrival { get; set; }
        public string OriginAirport { get; set; }
        public string DestinationAirport { get; set; }
        public string AirlineCode { get; set; }
        public string Airline { get; set; }
        public int FlightStops { get; set; }
    }

}
