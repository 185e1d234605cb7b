using System.ComponentModel;

namespace AthensGuide.Helpers
{
    public static class Enumerations
    {
        /// <summary>
        /// Part of the day a route stop is planned for; the description is the text shown.
        /// </summary>
        public enum DayNight
        {
            [Description("Day")]
            Day,
            [Description("Night")]
            Night
        }
    }
}
