using System;

namespace AthensGuide.Helpers
{
    public class ServiceUris
    {
        /// <summary>
        /// Base address of the server services.
        /// </summary>
        private const string ServerName = "http://www.cityguide.example/Services";

        /// <summary>
        /// Names the server that stands in for every outside address below, keeping each path.
        /// </summary>
        public const string ServerVariable = "CITYGUIDE_SERVER";

        public static readonly string WebService = Resolve("https://www.city-guide.example/Services/MobileService.svc/srv/");
        public static readonly string Weather = Resolve("http://api.openweathermap.org/data/2.5/");
        public static readonly string GoogleSignIn = Resolve("https://accounts.google.com/o/oauth2/auth");
        public static readonly string GoogleProfile = Resolve("https://www.googleapis.com");
        public static readonly string FacebookSignIn = Resolve("https://m.facebook.com/dialog/oauth/");
        public static readonly string FacebookProfile = Resolve("https://graph.facebook.com/me");
        public static readonly string OfflineMapEnglish = Resolve("http://maps.example/userfiles/maps/attiki_offline_en.map");
        public static readonly string OfflineMapGreek = Resolve("http://maps.example/userfiles/maps/attiki_offline_gr.map");
        public static readonly string CouponBarcodes = Resolve("https://www.coupon-service.example/barcodes/");

        /// <summary>
        /// The address as the code names it, or the same path on the server that the
        /// CITYGUIDE_SERVER variable names.
        /// </summary>
        public static string Resolve(string address)
        {
            var server = Environment.GetEnvironmentVariable(ServerVariable);
            if (string.IsNullOrEmpty(server))
            {
                return address;
            }
            var uri = new Uri(address);
            return server.TrimEnd('/') + uri.PathAndQuery;
        }
    }

}
