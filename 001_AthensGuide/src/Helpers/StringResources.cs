namespace AthensGuide.Helpers
{
    /// <summary>
    /// Texts of the trip days' headers.
    /// </summary>
    public static class StringResources
    {
        public const string Today_TripDays = "Today";
        public const string Tomorrow_TripDays = "Tomorrow";
        public const string String_WithDate = ", {0}";
        public const string Day_TripDays = "{0}";
    }
}
