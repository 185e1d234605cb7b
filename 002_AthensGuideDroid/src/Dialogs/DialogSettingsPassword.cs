/*
 * Changes the logged-in user's password through the web service from a full-screen dialog.
 * ChangePassword checks the connection and validates both fields. It then blocks the UI and sends
 * the request on a worker task, and a continuation handles the result on the UI thread. On success
 * the new password is written into the stored Appuser, and the profile dialog later sends that
 * stored password with its own request.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Services;
using Task = System.Threading.Tasks.Task;

namespace AthensGuide.Droid.Dialogs
{
    using Helpers = AthensGuide.Droid.Helpers;

    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DialogSettingsPassword : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.change_password_dialog);
            Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            UiBindings();
        }

        private void UiBindings()
        {
            using (var backButton = FindViewById(Resource.Id.title_bar_back))
            {
                backButton.Click += delegate
                {
                    Finish();
                };
            }

            using (var changePasswordButton = FindViewById(Resource.Id.sign_in_change))
            {
                changePasswordButton.Click += delegate
                {
                    ChangePassword();
                };
            }
        }

        /// <summary>
        /// Runs in this order: connectivity check, field validation, block the UI, worker request,
        /// then a continuation on the UI thread that unblocks and reports the result.
        /// </summary>
        private void ChangePassword()
        {
            // Validate connectivity
            if (!Helpers.IsOnline(this, GetString(Resource.String.turn_wireless_connection)))
            {
                return;
            }

            string oldPassword;
            string newPassword;
            // Validate fields are not empty
            if (!ValidatePasswordInfo(out oldPassword, out newPassword))
            {
                return;
            }
            
            Helpers.BlockUi(this, GetString(Resource.String.change_password));

            // Send Change password request in another thread
            ResponseBase response = null;
            // response is assigned on the worker and read only in the continuation, which starts
            // after the worker task has finished.
            Task.Factory.StartNew(() =>
            {
                response = RestWebServices.ChangePassword(DataManager.Instance.LoggedInUser.Username, oldPassword, newPassword);
            })
            .ContinueWith(task =>
            {
                Helpers.UnBlockUi();
                // success stays false unless the server returns Success; the toast then shows the
                // server's message (or an empty string if it is null) on success, and the generic
                // failure text otherwise.
                bool success = false;
                if (response.ResponseState == (int)Constants.ResponseState.Success)
                {
                    var appuser = DataManager.Instance.LoggedInUser;
                    // The in-memory user and the database copy are both updated, so later requests
                    // that send the stored password use the new one.
                    appuser.Password = newPassword;
                    using (var db = SqlConnection.GetDatabase())
                    {
                        db.UpsertAppuser(appuser);
                    }

                    Finish();
                    success = true;
                }

                // Print responseMessage on success and specific error of failure
                Toast.MakeText(this, success ? response.ResponseMessage ?? string.Empty : GetString(Resource.String.change_password_failed), ToastLength.Long).Show();

            }, TaskScheduler.FromCurrentSynchronizationContext()); // continue on UI Thread
        }

        // If not valid show err message
        private bool ValidatePasswordInfo(out string oldPassword, out string newPassword)
        {
            // result starts true, and any empty field turns it false and shows the required-field
            // error on that field.
            bool result = true;
            using (var oldPasswordEditText = FindViewById<EditText>(Resource.Id.old_password))
            {
                // The out parameters are always assigned, even when the result is false, as C#
                // requires.
                oldPassword = oldPasswordEditText.Text;
                if (String.IsNullOrEmpty(oldPassword))
                {
                    oldPasswordEditText.Error = GetString(Resource.String.field_is_required_to_be_filled);
                    result = false;
                }
            }

            using (var newPasswordEditText = FindViewById<EditText>(Resource.Id.new_password))
            {
                newPassword = newPasswordEditText.Text;
                if (String.IsNullOrEmpty(newPassword))
                {
                    newPasswordEditText.Error = GetString(Resource.String.field_is_required_to_be_filled);
                    result = false;
                }
            }
            
            return result;
        }
    }
}
