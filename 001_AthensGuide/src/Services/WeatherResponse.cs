/*
 * Shapes for a weather forecast reply. The lowercase property names mirror the keys of the
 * OpenWeatherMap daily forecast JSON, so renaming a property stops it from being filled.
 */
using System.Collections.Generic;

namespace AthensGuide.Services
{
    public class WeatherResponse
    {
        public string cod { get; set; }
        public float message { get; set; }
        public int cnt { get; set; }
        public List<WeatherDayReport> list { get; set; }
    }

    public class WeatherDayReport
    {
        /// <summary>
        /// Forecast time as seconds since the Unix epoch, as that API returns it.
        /// </summary>
        public int dt { get; set; }
        /// <summary>
        /// Temperatures for parts of the day, with the day's minimum and maximum.
        /// </summary>
        public WeatherDayTemperatures temp { get; set; }
        public float pressure { get; set; }
        public int humidity { get; set; }
        public List<WeatherDayDescription> weather { get; set; }
        public float speed { get; set; }
        public float deg { get; set; }
        public int clouds { get; set; }
        public float rain { get; set; }
        public float snow { get; set; }
    }

    public class WeatherDayTemperatures
    {
        public float day { get; set; }
        public float min { get; set; }
        public float max { get; set; }
        public float night { get; set; }
        public float eve { get; set; }
        public float morn { get; set; }
    }

    public class WeatherDayDescription
    {
        public int id { get; set; }
        public string main { get; set; }
        public string description { get; set; }
        public string icon { get; set; }
    }
}
