/*
 * Edits the logged-in user's first name, last name and nickname in a full-screen dialog. OnCreate
 * keeps a reference to DataManager's logged-in user, binds the buttons and fills the fields from
 * that user. UpdateProfile checks the required fields, blocks the UI and sends the change on a
 * worker task along with the stored credentials and social ids. On success the same user object is
 * changed and upserted into the database, and a continuation on the UI thread reports the result.
 * Two small helpers read and write the text fields and do nothing if a view is missing.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Services;
using Task = System.Threading.Tasks.Task;

namespace AthensGuide.Droid.Dialogs
{
    using Helpers = AthensGuide.Droid.Helpers;
    using Activity = Android.App.Activity;

    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DialogSettingsUserProfile : Activity
    {
        /// <summary>
        /// Holds the same object as DataManager.Instance.LoggedInUser, so the edits made after a
        /// successful update also change the user held by DataManager.
        /// </summary>
        private Appuser _loggedInUser;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.profile_dialog);
            Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            // This must be set before SetUserInfo and before any update, because both read it.
            _loggedInUser = DataManager.Instance.LoggedInUser;

            UiBindings();
            SetUserInfo();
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

            using (var updateProfile = FindViewById<Button>(Resource.Id.sign_in_change))
            {
                updateProfile.Click += delegate
                {
                    UpdateProfile();
                };
            }
        }

        private void SetUserInfo()
        {
            // Fields whose view is missing from the layout are skipped by SetEdittextText.
            SetEdittextText(Resource.Id.profile_firstname, _loggedInUser.FirstName);
            SetEdittextText(Resource.Id.profile_lastname, _loggedInUser.LastName);
            SetEdittextText(Resource.Id.profile_nickname, _loggedInUser.Nickname);
        }
        private void UpdateProfile()
        {
            // Firstname and lastname are required
            string error = GetString(Resource.String.field_is_required_to_be_filled);
            // Both required fields are read before the check, so an empty first name and an empty
            // last name each show their own error.
            string firstname = GetEdittextText(Resource.Id.profile_firstname, error);
            string lastname = GetEdittextText(Resource.Id.profile_lastname, error);
            if (string.IsNullOrEmpty(firstname) || string.IsNullOrEmpty(lastname))
            {
                return;
            }

            // Nickname is optional
            string nickname = GetEdittextText(Resource.Id.profile_nickname, null);

            Helpers.BlockUi(this, null);

            // Send update profile request in another thread
            ResponseBase response = null;
            Task.Factory.StartNew(() =>
            {
                // The request sends the stored username, password and social ids unchanged with
                // the new names; the password comes from the stored user that
                // DialogSettingsPassword keeps current.
                response = RestWebServices.ChangeProfile(_loggedInUser.Username, _loggedInUser.Password, firstname,
                                                lastname, nickname, _loggedInUser.FacebookId,
                                                _loggedInUser.TwitterId, _loggedInUser.GoogleId);
                // Save in client too
                if (response.ResponseState == (int)Constants.ResponseState.Success)
                {
                    // Local fields change only after the server reports Success, and they are
                    // written on the worker thread before the continuation runs.
                    _loggedInUser.FirstName = firstname;
                    _loggedInUser.LastName = lastname;
                    _loggedInUser.Nickname = nickname;
                    using (var db = SqlConnection.GetDatabase())
                    {
                        db.UpsertAppuser(_loggedInUser);
                    }
                }
            })
            .ContinueWith(task =>
            {
                Helpers.UnBlockUi();
                // The continuation runs on the UI thread, captured when ContinueWith was called,
                // so it can show toasts and finish the activity.
                if (response.ResponseState == (int)Constants.ResponseState.Success)
                {
                    Toast.MakeText(this, Resource.String.success, ToastLength.Short).Show();
                    Finish();
                }
                else
                {
                    Toast.MakeText(this, Resource.String.error_happened, ToastLength.Short).Show();
                }

            }, TaskScheduler.FromCurrentSynchronizationContext()); // continue on UI Thread
        }

        /// <summary>
        /// A missing view is ignored, so a layout without one of these fields still opens.
        /// </summary>
        private void SetEdittextText(int editTextId, string text)
        {
            // set the text of the edit text if it exists
            using (var editText = FindViewById<EditText>(editTextId))
            {
                if (editText == null)
                {
                    return;
                }
                editText.Text = text;
            }
        }

        // Returns the text, or null if the edit text is missing; shows the error when the text is empty
        private string GetEdittextText(int editTextId, string error)
        {
            // Returns null when the view is missing, and UpdateProfile then treats a missing
            // required field as empty.
            string text = null;
            using (var editText = FindViewById<EditText>(editTextId))
            {
                if (editText == null)
                {
                    return null;
                }

                text = editText.Text;
                // For example, an empty first name with the required-field error set puts the
                // error on the field and returns "", which UpdateProfile rejects.
                if (String.IsNullOrEmpty(text) && !String.IsNullOrEmpty(error))
                {
                    editText.Error = error;
                }
            }
            return text;
        }
    }
}
