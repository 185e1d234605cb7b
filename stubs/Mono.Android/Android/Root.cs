// Stand-in for Mono.Android's namespace Android: permission names and the few framework resource ids
// the app names (framework ids live in package 0x01, apart from the app's own 0x7f ids).
namespace Android
{
    public partial class Manifest
    {
        public partial class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        }
    }

    public partial class Resource
    {
        public partial class Color
        {
            public const int Transparent = 0x01060000;
        }

        public partial class Drawable
        {
            public const int StatSysDownload = 0x01080000;
            public const int StatSysDownloadDone = 0x01080001;
        }

        public partial class Style
        {
            public const int ThemeTranslucentNoTitleBarFullscreen = 0x01030000;
        }
    }
}
