/*
 * Signs the user in with email and password or through a Facebook or Google account, and lets them
 * request a password change by email. Every entry point first checks connectivity; email login
 * validates the fields and then calls the web service on a background task. Successful logins from
 * both paths end in CompleteLogin, which stores the user locally, marks them logged in, checks for
 * updated content and replaces the task with the main menu. Failures unblock the UI and show a
 * toast or error message from the UI thread.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Data;
using AthensGuide.Services;
using Android.Views;

namespace AthensGuide.Droid.Activities
{
    using Helpers = AthensGuide.Droid.Helpers;

    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginActivity : NavDrawerActivityBase
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Requested before the content view is set, since Android only accepts window features
            // before that point.
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetMainContentView(Resource.Layout.Login);
            BottomMenuBindings();
            UiBindings();
        }

        private void UiBindings()
        {
            using (var facebookLoginBtn = FindViewById(Resource.Id.login_facebook_button))
            {
                facebookLoginBtn.Click += (sender, e) => FacebookLogin();
            }
            using (var googleLoginBtn = FindViewById(Resource.Id.login_google_button))
            {
                googleLoginBtn.Click += (sender, e) => GoogleLogin();
            }
            using (var forgotPasswordBtn = FindViewById(Resource.Id.forgot_password))
            {
                forgotPasswordBtn.Click += ForgotPassword;
            }
            using (var loginBtn = FindViewById(Resource.Id.login_login_button))
            {
                loginBtn.Click += (sender, e) => Login();
            }
            using (var signupBtn = FindViewById(Resource.Id.sign_up_button))
            {
                signupBtn.Click += (sender, e) => StartActivity(typeof(SignupActivity));
            }
            // The empty-state and progress views start hidden on this screen.
            using (var emptyView = FindViewById(Resource.Id.empty_info_layout))
                emptyView.Visibility = ViewStates.Gone;

            using (var emptyProg = FindViewById(Resource.Id.empty_progress))
                emptyProg.Visibility = ViewStates.Gone;
        }

        private void Login()
        {
            // IsOnline receives the message to show when offline and returns false in that case,
            // which stops the login.
            if (!Helpers.IsOnline(this, GetString(Resource.String.no_connection_error_loggin)))
                return;

            string username;
            string password;
            if (!ValidateLoginInfo(out username, out password))
                return;
            Helpers.BlockUi(this);
            // The network call runs off the UI thread; the UI stays blocked until CompleteLogin or
            // the failure branch unblocks it.
            Task.Factory.StartNew(() =>
            {
                var response = RestWebServices.Login(username, password);
                // A login counts as successful only when the state is Success and data is present.
                if (response.ResponseState == (int)Constants.ResponseState.Success && response.ResponseData != null)
                {
                    CompleteLogin(response.ResponseData.GetAppUser(password));
                }
                else
                {
                    RunOnUiThread(() =>
                    {
                        Helpers.UnBlockUi();
                        Toast.MakeText(this, Resource.String.invalid_user_pass, ToastLength.Short).Show();
                    });
                }
            });
        }

        private void FacebookLogin()
        {
            if (!Helpers.IsOnline(this, GetString(Resource.String.no_connection_error_loggin)))
                return;

            // Both callbacks marshal their UI work through RunOnUiThread, so the provider can call
            // them from any thread.
            RestWebServices.FacebookAuthenticate(this, SocialErrorCallback, SocialSuccessCallback);
        }

        private void GoogleLogin()
        {
            if (!Helpers.IsOnline(this, GetString(Resource.String.no_connection_error_loggin)))
                return;

            RestWebServices.GoogleAuthenticate(this, SocialErrorCallback, SocialSuccessCallback);
        }

        private void SocialErrorCallback()
        {
            RunOnUiThread(() =>
            {
                Helpers.UnBlockUi();
                Helpers.ShowError(this, GetString(Resource.String.error_find_account));
            });
        }

        /// <summary>
        /// Exchanges the provider's identity for an app user through SocialLogin on a background
        /// task, after blocking the UI.
        /// </summary>
        private void SocialSuccessCallback(string email, string firstName, string lastName, string facebookId, string googleId)
        {
            RunOnUiThread(() => Helpers.BlockUi(this));
            Task.Factory.StartNew(() =>
            {
                var response = RestWebServices.SocialLogin(email, firstName, lastName, googleId, facebookId);
                if (response.ResponseState != (int)Constants.ResponseState.Success || response.ResponseData == null)
                {
                    // Unblocks the UI blocked above and shows the account error.
                    SocialErrorCallback();
                    return;
                }
                CompleteLogin(response.ResponseData.GetAppUser());
            });
        }

        /// <summary>
        /// Called from background tasks: the database write and DataManager calls run on that
        /// thread, and only the navigation runs on the UI thread.
        /// </summary>
        private void CompleteLogin(Appuser loggedInUser)
        {
            using (var database = SqlConnection.GetDatabase())
            {
                database.UpsertAppuser(loggedInUser);
            }
            DataManager.Instance.LogIn(loggedInUser.Id);
            DataManager.Instance.CheckForUpdatedContent();

            RunOnUiThread(() =>
            {
                Helpers.UnBlockUi();
                // open main menu and finish login activity
                var intent = new Android.Content.Intent(this, typeof(MainMenuActivity));
                // ClearTask together with NewTask empties the back stack, so Back from the main
                // menu cannot return here; Finish ends this activity as well.
                intent.AddFlags(Android.Content.ActivityFlags.ClearTask);
                intent.AddFlags(Android.Content.ActivityFlags.NewTask);
                StartActivity(intent);
                Finish();
            });
        }

        private void ForgotPassword(object sender, EventArgs e)
        {
            if (!Helpers.IsOnline(this, GetString(Resource.String.no_connection_error_loggin)))
                return;

            using (var view = LayoutInflater.From(this).Inflate(Resource.Layout.forgot_password_dialog, null))
            {
                var sendBtn = view.FindViewById<Button>(Resource.Id.send_button);
                var email = view.FindViewById<EditText>(Resource.Id.email_edit_text);
                var dialog = new AlertDialog.Builder(this)
                    .SetTitle(Resource.String.forgot_password)
                    .SetView(view)
                    .Create();

                // Validation happens before dismissing, so an empty or malformed email keeps the
                // dialog open with an error on the field.
                sendBtn.Click += (o, args) =>
                {
                    if (string.IsNullOrEmpty(email.Text))
                    {
                        email.Error = GetString(Resource.String.field_required_error_message);
                        return;
                    }
                    if (!Patterns.EmailAddress.Matcher(email.Text).Matches())
                    {
                        email.Error = GetString(Resource.String.invalid_email_error_message);
                        return;
                    }
                    dialog.Dismiss();
                    Helpers.BlockUi(this);
                    Task.Factory.StartNew(() =>
                    {
                        var response = RestWebServices.RequestPasswordChange(email.Text);
                        RunOnUiThread(() =>
                        {
                            // A null response and a non-success state both give the generic error
                            // toast; otherwise the server's message, or an empty string, is shown.
                            if (response == null || response.ResponseState != (int)Constants.ResponseState.Success)
                            {
                                Toast.MakeText(this, Resource.String.error_request_pass_change, ToastLength.Short).Show();
                            }
                            else
                            {
                                Toast.MakeText(this, response.ResponseMessage ?? string.Empty, ToastLength.Short).Show();
                            }
                            Helpers.UnBlockUi();
                            // The views and dialog are disposed only after the request finishes,
                            // since the handler uses them until then.
                            email.Dispose();
                            sendBtn.Dispose();
                            dialog.Dispose();
                        });
                    });
                };
                dialog.Show();
            }
        }

        /// <summary>
        /// Checks both fields without stopping at the first failure, so every invalid field gets
        /// its error at once; the username must match the email pattern while the password only
        /// needs to be non-empty. For an empty username and password "abc", only the username shows
        /// an error and the result is false.
        /// </summary>
        private bool ValidateLoginInfo(out string username, out string password)
        {
            var valid = true;
            using (var usernameEditText = FindViewById<EditText>(Resource.Id.login_username_textfield))
            {
                username = usernameEditText.Text;
                if (string.IsNullOrEmpty(username))
                {
                    usernameEditText.Error = GetString(Resource.String.field_required_error_message);
                    valid = false;
                }
                else if (!Patterns.EmailAddress.Matcher(username).Matches())
                {
                    usernameEditText.Error = GetString(Resource.String.invalid_email_error_message);
                    valid = false;
                }
            }

            using (var passwordEditText = FindViewById<EditText>(Resource.Id.login_password_textfield))
            {
                password = passwordEditText.Text;
                if (string.IsNullOrEmpty(password))
                {
                    passwordEditText.Error = GetString(Resource.String.field_required_error_message);
                    valid = false;
                }
            }

            return valid;
        }
    }
}
