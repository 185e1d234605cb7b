namespace AthensGuide.Helpers
{
    public class ServiceUris
    {
        /// <summary>
        /// Base address of the server services.
        /// </summary>
        private const string ServerName = "http://www.cityguide.example/Services";
    }

}
