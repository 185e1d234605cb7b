/*
 * Registers a new user through an email form or through Facebook or Google sign-in, then stores
 * the user locally, logs in and opens the main menu. The form path checks connectivity, validates
 * all fields and calls the sign-up web service on a worker thread. The social paths authenticate
 * with the provider and pass the returned profile to the social login service. Both paths end in
 * CompleteSignup, called from the worker thread, which writes the database before posting the
 * screen change to the UI thread. The UI is blocked during the service calls and unblocked on a
 * success or error response.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using AthensGuide.Droid.Data;

namespace AthensGuide.Droid.Activities
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SignupActivity : NavDrawerActivityBase
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            RequestWindowFeature(WindowFeatures.NoTitle);
            FinishOnLeave = true;

            SetMainContentView(Resource.Layout.layout_signup);
           
            BottomMenuBindings();
            UiBindings();
        }

        private void UiBindings()
        {
            FindViewById(Resource.Id.btnLeftLogout).Visibility = ViewStates.Gone;
            FindViewById(Resource.Id.btnLeftSettings).Visibility = ViewStates.Gone;

            FindViewById(Resource.Id.tv_signup_log_in).Click += (object sender, EventArgs e) =>
                {
                    StartActivity(typeof(LoginActivity));
                };

            FindViewById(Resource.Id.tv_signup_btn).Click += (object sender, EventArgs args) =>
                {
                    Signup();
                };

            using (View btnFacebook = FindViewById(Resource.Id.fb_signup))
            {
                btnFacebook.Click += (object sender, EventArgs args) =>
                    {
                        FacebookSignup();    
                    };
            }

            using (View btnGoogle = FindViewById(Resource.Id.google_signup))
            {
                btnGoogle.Click += (object sender, EventArgs args) =>
                    {
                        GoogleSignup();  
                    };
            }
        }

        private void Signup()
        {
            string email;
            string password;
            string firstName;
            string lastName;

            if (!Helpers.IsOnline(this, GetString(Resource.String.networkConnectionMissing)))
            {
                return;
            }

            if (!ValidateSignupInfo(out firstName, out lastName, out email, out password))
            {
                return;
            }

            // Read on the UI thread before the worker starts, as the other form values are read by
            // ValidateSignupInfo.
            bool male = FindViewById<RadioButton>(Resource.Id.radio_male).Checked;

            Helpers.BlockUi(this);

            Task.Factory.StartNew(() =>
                {
                    var response = RestWebServices.Signup(email, password, firstName, lastName, null, male, null, null);
                    // Success needs both a success state and a non-empty ResponseData, which is
                    // then used as the new user's id.
                    if (response.ResponseState == (int)Constants.ResponseState.Success && !string.IsNullOrEmpty(response.ResponseData))
                    {       
                        CompleteSignup(response.ResponseData, password, firstName, lastName, email);
                    }
                    else
                    {
                        RunOnUiThread(() =>
                        {
                            Helpers.UnBlockUi();
                            Toast.MakeText(this, Resource.String.signupError, ToastLength.Long).Show();   
                        });
                    }
                });
        }

        private void FacebookSignup()
        {
            if (!Helpers.IsOnline(this, GetString(Resource.String.networkConnectionMissing)))
            {
                return;
            }

            // The UI is not blocked here; SocialSuccessCallback blocks it once a profile comes
            // back.
            RestWebServices.FacebookAuthenticate(this, SocialErrorCallback, SocialSuccessCallback);
        }

        private void GoogleSignup()
        {
            if (!Helpers.IsOnline(this, GetString(Resource.String.networkConnectionMissing)))
            {
                return;
            }

            RestWebServices.GoogleAuthenticate(this, SocialErrorCallback, SocialSuccessCallback);
        }

        private void SocialErrorCallback()
        {
            RunOnUiThread(() =>
            {
                Helpers.UnBlockUi();
                Helpers.ShowError(this, GetString(Resource.String.uknownerError));
            });
        }

        private void SocialSuccessCallback(string email, string firstName, string lastName, string facebookId, string googleId)
        {
            RunOnUiThread(() =>
                {
                    // BlockUi touches the screen, so it is posted to the UI thread; the login call
                    // below does not wait for it.
                    Helpers.BlockUi(this);
                });

            Task.Factory.StartNew(() =>
                {
                    Services.SocialLoginResponse response = RestWebServices.SocialLogin(email, firstName, lastName, googleId, facebookId);

                    // A failure state or missing data goes to SocialErrorCallback, which unblocks
                    // the UI and shows an error.
                    if ((response.ResponseState != (int)Constants.ResponseState.Success) || (response.ResponseData == null))
                    {
                        SocialErrorCallback();
                        return;
                    }

                    var retrievedUser = response.ResponseData.GetAppUser();
                    // The returned user's Username is stored in the email position.
                    CompleteSignup(retrievedUser.Id, retrievedUser.Password, retrievedUser.FirstName, retrievedUser.LastName, retrievedUser.Username);
                });
        }

        /// <summary>
        /// Runs on its caller's worker thread: the database insert and LogIn happen there, and only
        /// the screen change is posted to the UI thread.
        /// </summary>
        private void CompleteSignup(string userId, string password, string firstName, string lastName, string email)
        {
            using (var db = SqlConnection.GetDatabase())
            {
                db.AddUser(userId, password, firstName, lastName, email);
            }

            DataManager.Instance.LogIn(userId);

            RunOnUiThread(() =>
                {
                    Helpers.UnBlockUi();

                    //go to main 
                    Intent intent = new Intent(this, typeof(MainMenuActivity));
                    // ClearTask with NewTask starts the main menu in a fresh task with earlier
                    // screens removed, so Back does not return to sign-up or login.
                    intent.AddFlags(ActivityFlags.ClearTask);
                    intent.AddFlags(ActivityFlags.NewTask);
                    StartActivity(intent);
                    Finish();
                });
        }

        private bool ValidateSignupInfo(out string firstName, out string lastName, out string email, out string password)
        {
            // Each check runs even after one fails, so all field errors show at once.
            bool valid = true;

            firstName = GetEditTextString(FindViewById<EditText>(Resource.Id.fullname));
            lastName = GetEditTextString(FindViewById<EditText>(Resource.Id.lastname));

            var etEmail = FindViewById<EditText>(Resource.Id.email);
            email = GetEditTextString(etEmail);
            // The pattern is checked only for a non-empty email; an empty one already got its
            // error from GetEditTextString and fails the final check.
            if (!string.IsNullOrEmpty(email) && !Patterns.EmailAddress.Matcher(email).Matches())
            {
                etEmail.Error = GetString(Resource.String.emailMalformed);
                valid = false;
            }

            password = GetEditTextString(FindViewById<EditText>(Resource.Id.password));

            var etPassword2 = FindViewById<EditText>(Resource.Id.password2);
            // Compared with the raw confirm text. Example: "abc" and "abd" mark the confirm field
            // and fail, while two empty fields match here but fail the empty-password check below.
            if (password != etPassword2.Text)
            {
                etPassword2.Error = GetString(Resource.String.passwordMatch);
                valid = false;
            }

            return valid && 
                !string.IsNullOrEmpty(firstName) &&
                !string.IsNullOrEmpty(lastName) &&
                !string.IsNullOrEmpty(email) &&
                !string.IsNullOrEmpty(password);
        }

        /// <summary>
        /// Returns the field text, or an empty string for a missing view or empty text; for empty
        /// text it also sets the valueNoEmpty error on the field.
        /// </summary>
        private string GetEditTextString(EditText et)
        {
            string validText = string.Empty;
            
            if (et == null)
            {
                return validText;
            }

            if (string.IsNullOrEmpty(et.Text))
            {
                et.Error = GetString(Resource.String.valueNoEmpty);
                return validText;
            }

            return et.Text; 
        }
    }
}
