// Stand-in for Xamarin.Auth's sign-in screen activity: a plain sign-in form (e-mail and names) in place
// of the provider's web page. It posts the form to the authenticator's authorize address, as a login page
// does, and completes the authenticator with the access token that address issues.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Widget;

namespace Xamarin.Auth
{
    public class AuthenticatorActivity : Activity
    {
        private OAuth2Authenticator _authenticator;
        private EditText _email;
        private EditText _firstName;
        private EditText _lastName;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            OAuth2Authenticator.Pending.TryGetValue(Intent.GetStringExtra(OAuth2Authenticator.IdExtra) ?? string.Empty, out _authenticator);

            var form = new LinearLayout(this) { Orientation = Orientation.Vertical };
            form.AddView(new TextView(this) { Text = "Sign in to " + (_authenticator == null ? string.Empty : _authenticator.AuthorizeUrl.Host) });
            form.AddView(_email = Field("auth_email", "E-mail"));
            form.AddView(_firstName = Field("auth_first_name", "First name"));
            form.AddView(_lastName = Field("auth_last_name", "Last name"));
            var signIn = new Button(this) { Id = ResourceTable.Current.GetOrMakeId("id", "auth_sign_in"), Text = "Sign in" };
            signIn.Click += (sender, args) => SignIn();
            form.AddView(signIn);
            SetContentView(form);
        }

        public override void OnBackPressed()
        {
            _authenticator?.OnCancelled();
            base.OnBackPressed();
        }

        private EditText Field(string id, string hint)
        {
            return new EditText(this) { Id = ResourceTable.Current.GetOrMakeId("id", id), Hint = hint };
        }

        private void SignIn()
        {
            var authenticator = _authenticator;
            var fields = new Dictionary<string, string>
            {
                { "email", _email.Text },
                { "first_name", _firstName.Text },
                { "last_name", _lastName.Text }
            };
            Finish();
            if (authenticator == null)
                return;
            // The post carries only the three form fields. The authenticator's ClientId, Scope and
            // RedirectUrl are never sent, whereas Xamarin.Auth puts client_id, redirect_uri, scope
            // and response_type into the authorize request.
            Task.Run(async () =>
            {
                try
                {
                    using (var client = new HttpClient())
                    using (var response = await client.PostAsync(authenticator.AuthorizeUrl, new FormUrlEncodedContent(fields)))
                    {
                        var body = await response.Content.ReadAsStringAsync();
                        if (!response.IsSuccessStatusCode)
                        {
                            OnUiThread(() => authenticator.OnError(body));
                            return;
                        }
                        var token = JsonDocument.Parse(body).RootElement.GetProperty("access_token").GetString();
                        // The account is named by the e-mail field and GetUsernameAsync is never
                        // called; Xamarin.Auth calls that function, when one is given, to get the
                        // username.
                        var account = new Account(fields["email"], new Dictionary<string, string> { { "access_token", token } });
                        OnUiThread(() => authenticator.OnSucceeded(account));
                    }
                }
                catch (Exception e)
                {
                    OnUiThread(() => authenticator.OnError(e.Message));
                }
            });
        }

        // The authenticator completes on the UI thread, as the library's does.
        private static void OnUiThread(Action action)
        {
            new Handler(Looper.MainLooper).Post(action);
        }
    }
}
