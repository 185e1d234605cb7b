// Stand-in for Xamarin.Auth's sign-in screen activity. GetUI's intent names it with the authenticator's
// id (OAuth2Authenticator.IdExtra); its screen comes with the host runtime.
using Android.App;

namespace Xamarin.Auth
{
    public class AuthenticatorActivity : Activity
    {
    }
}
