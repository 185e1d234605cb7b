/*
 * Stores one day of forecast data keyed by WeatherDayId and grouped by WeatherId. It holds minimum
 * and maximum temperature, humidity, pressure, wind speed and direction, cloudiness and a text
 * description.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("WeatherDay")]
    public class WeatherDay
    {
        [PrimaryKey]
        public int WeatherDayId { get; set; }
        public int WeatherId { get; set; }
        public float TemperatureMin { get; set; }
        public float TemperatureMax { get; set; }
        public string Description { get; set; }
        public int Humidity { get; set; }
        public int Pressure { get; set; } 
        public float WindSpeed { get; set; }
        public float WindDegree { get; set; }    
        public float Cloudiness { get; set; }    
    }
}
