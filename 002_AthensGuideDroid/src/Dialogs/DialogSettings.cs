/*
 * Runs the settings screen as a full-screen, portrait dialog activity and turns each row into an
 * action. The rows open the language, password and profile sub-dialogs, start the map download or
 * content deletion, clear the user's data, or open the system location settings. OnCreate wires
 * all click handlers once, and the logged-in state decides which rows exist. OnResume redraws the
 * location button every time the activity returns to the front, so it matches the current location
 * state. Deletions run on Task.Factory worker threads, and their results go back to the UI through
 * RunOnUiThread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.AsyncTasks;
using AthensGuide.Droid.Data;
using Task = System.Threading.Tasks.Task;

namespace AthensGuide.Droid.Dialogs
{
    using Helpers = AthensGuide.Droid.Helpers;
    using Activity = Android.App.Activity;

    /// <summary>
    /// The dialog theme gives the window frame, and OnCreate then stretches the window to fill the
    /// screen.
    /// </summary>
    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DialogSettings : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.setting_dialog);
            // This is called after SetContentView so the dialog-themed window is widened to full
            // screen instead of wrapping its content.
            Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            UiBindings();
        }

        protected override void OnResume()
        {
            // The refresh is done here and not in OnCreate so the icon matches the location state
            // after the user comes back from the system settings opened by the location row.
            base.OnResume();
            using (var locationButton = FindViewById<ImageView>(Resource.Id.linear_layout_location_status))
            {
                // Old image should be recycled before setting new image.
                locationButton.SetImageBitmap(null);

                // Choose the GPS button image depending on whether location is enabled
                if (LocationListenerSingleton.Instance.IsLocationEnabled)
                {
                    // When location is enabled, the button shows the location_turn_off drawable,
                    // loaded scaled down with 40 and 40 as the target size.
                    using (var buttonImage = Helpers.LoadScaledDownBitmapForDisplay(null, Resources, Resource.Drawable.location_turn_off, 40, 40))
                    {
                        locationButton.SetImageBitmap(buttonImage);
                    }
                }
                else
                {
                    // When location is disabled, the button shows the location_turn_on drawable at
                    // the same 40 by 40 target size.
                    using (var buttonImage = Helpers.LoadScaledDownBitmapForDisplay(null, Resources, Resource.Drawable.location_turn_on, 40, 40))
                    {
                        locationButton.SetImageBitmap(buttonImage);
                    }
                }
            }
        }

        private void UiBindings()
        {
            // set close button functionality
            using (var closeButton = FindViewById(Resource.Id.title_bar_back))
            {
                // Finishing returns to whatever activity opened the settings.
                closeButton.Click += delegate { Finish(); };
            }

            using (var selectLanguage = FindViewById(Resource.Id.change_language))
            {
                selectLanguage.Click += delegate
                {
                    // The settings dialog closes after starting the sub-dialog, so backing out of
                    // the sub-dialog skips this screen.
                    StartActivity(typeof(DialogSettingsLanguages));
                    Finish();
                };
            }

            using (var changePassword = FindViewById(Resource.Id.change_password))
            {
                // Login state is read once at creation; the password, profile and delete-account
                // rows get handlers only when a user is logged in and are otherwise hidden with
                // Gone so they take no space.
                if (DataManager.Instance.IsUserLoggedIn)
                {
                    changePassword.Click += delegate
                    {
                        StartActivity(typeof(DialogSettingsPassword));
                        Finish();
                    };
                }
                else
                {
                    changePassword.Visibility = ViewStates.Gone;
                }
            }

            // downloads map
            using (var downloadMap = FindViewById(Resource.Id.download_map))
            {
                downloadMap.Click += delegate
                {
                    // A new task is built on every click because an Android AsyncTask instance can
                    // be executed only once.
                    var downloadMapTask = new DownloadMapTask(this);
                    downloadMapTask.Execute();
                };
            }

            using (var userProfile = FindViewById(Resource.Id.user_profile))
            {
                if (DataManager.Instance.IsUserLoggedIn)
                {
                    userProfile.Click += delegate
                    {
                        StartActivity(typeof(DialogSettingsUserProfile));
                        Finish();
                    };
                }
                else
                {
                    userProfile.Visibility = ViewStates.Gone;
                }
            }

            using (var deleteContent = FindViewById(Resource.Id.delete_content))
            {
                deleteContent.Click += delegate { DeleteAppContent(); };
            }

            using (var deleteExtraPhotos = FindViewById(Resource.Id.delete_extra_photos))
            {
                deleteExtraPhotos.Click += delegate { DeleteExtraPhotos(); };
            }

            using (var deleteUserAccount = FindViewById(Resource.Id.delete_user_account))
            {
                if (DataManager.Instance.IsUserLoggedIn)
                {
                    deleteUserAccount.Click += delegate { ClearUserData(); };
                }
                else
                {
                    deleteUserAccount.Visibility = ViewStates.Gone;
                }

            }
            using (var locationStatus = FindViewById(Resource.Id.linear_layout_location_status))
            {
                // Opens the system location source settings; OnResume updates the button when the
                // user returns.
                locationStatus.Click += (sender, args) =>
                {
                    Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                    this.StartActivity(intent);
                };
            }
        }


        /// <summary>
        /// Reads the extra photos on one connection, deletes their image files with no connection
        /// open, then removes the database rows on a second connection. Photos with an empty
        /// ImagePath are skipped on disk but still passed to the database deletes.
        /// </summary>
        private void DeleteExtraPhotos()
        {
            // Delete extra photos from the filesystem and the database.
            Task.Factory.StartNew(() =>
            {
                // Retrieve all extra photos
                List<Photo> extraPhotos;
                using (var db = SqlConnection.GetDatabase())
                {
                    extraPhotos = db.GetExtraPhotos().ToList();
                }

                // Delete images from Filesystem
                foreach (var photo in extraPhotos.Where(p => !String.IsNullOrEmpty(p.ImagePath)))
                {
                    Helpers.DeleteImage(photo.ImagePath);
                }
                
                // Update database
                using (var db = SqlConnection.GetDatabase())
                {
                    // The list read above is passed to DeletePhotos before DeleteExtraPhotos runs.
                    db.DeletePhotos(extraPhotos);
                    db.DeleteExtraPhotos();
                }

                // The toast must be shown on the UI thread, so it is posted from the worker.
                RunOnUiThread(() =>
                {
                    var message = GetString(Resource.String.extra_photos_deleted);
                    Toast.MakeText(this, message, ToastLength.Short).Show();
                });
            });
        }

        private void ClearUserData()
        {
            // The UI stays blocked until the worker posts back, which prevents further taps while
            // the user's data is being cleared.
            Helpers.BlockUi(this, null);

            // Delete content
            Task.Factory.StartNew(() =>
            {
                // All three resets below share one database connection on the worker thread.
                using (var db = SqlConnection.GetDatabase())
                {
                    // Clear user data
                    DeleteAppContentTask.DeleteUserContent(DataManager.Instance.LoggedInUser.Id, db);

                    // Reset update times saved in datamanager
                    DataManager.Instance.UpdateUserLastSyncDate(null);
                    
                    // Reset coupon update time so that coupons are download on next start up;
                    db.UpserCouponSyncDate(null);

                }
                
                RunOnUiThread(delegate
                {
                    Helpers.UnBlockUi();

                    // Launch MainMenuActivity. This makes sure all activities are restarted
                    // and any user related switches will take effect (i.e reset favourites).
                    var intent = new Intent(this, typeof(Activities.MainMenuActivity));
                    // ClearTop together with NewTask brings the main menu back as the root and
                    // drops the activities above it.
                    intent.AddFlags(ActivityFlags.ClearTop);
                    intent.AddFlags(ActivityFlags.NewTask);
                    StartActivity(intent);
                    Finish();
                });
            });
        }

        private void DeleteAppContent()
        {
            var deleteTask = new DeleteAppContentTask(this);
            // The thread-pool executor lets this task run in parallel with other AsyncTasks
            // instead of waiting on the default serial executor.
            deleteTask.ExecuteOnExecutor(AsyncTask.ThreadPoolExecutor);
        }
    }
}
