/*
 * Asks the user whether to download updated offline content, either user content or app content,
 * chosen by a boolean intent extra. The download button checks that the device is online and
 * starts DownloadUserContentTask or DownloadAppContentTask on the thread-pool executor. App
 * content is skipped with a toast when DataManager says it was checked and needs no update. Skip
 * just closes the dialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Droid.AsyncTasks;
using AthensGuide.Droid.Data;

namespace AthensGuide.Droid.Dialogs
{
    using Helpers = AthensGuide.Droid.Helpers;

    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DialogUpdatedContent : Activity
    {
        /// <summary>
        /// Read once from the intent in OnCreate and false when the extra is absent.
        /// </summary>
        private bool _isUserContent;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.updated_content_dialog);
            Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            _isUserContent = Intent.GetBooleanExtra(Constants.ExtrasKeyUserContentDialog, false);

            UiBindings();
        }

        private void UiBindings()
        {
            if (_isUserContent)
            {
                // In user-content mode the message text is replaced. The buttons behave the same
                // in both modes, but the action they start differs.
                FindViewById<TextView>(Resource.Id.appContent).Text = GetString(Resource.String.changes_to_user_have_been_imported);
            }

            FindViewById(Resource.Id.sign_in_button).Click += (sender, e) =>
            {
                DownloadOfflineContent();
            };

            FindViewById(Resource.Id.skip_button).Click += (sender, e) =>
            {
                SkipDownload();
            };
        }

        private void DownloadOfflineContent()
        {
            // Only allow when online
            if (!Helpers.IsOnline(this, GetString(Resource.String.turn_wireless_connection)))
            {
                return;
            }

            // Download user content
            if (_isUserContent)
            {
                // The task gets this activity before Finish is called, and it is executed right
                // after.
                var downloadUserContentTask = new DownloadUserContentTask(this, DataManager.Instance.LoggedInUser.Id);
                Finish();
                downloadUserContentTask.ExecuteOnExecutor(AsyncTask.ThreadPoolExecutor);
            }
            // Download app content
            else
            {
                // App content is not downloaded again if it has been checked and needs no update.
                if (DataManager.Instance.IsAppContentChecked && !DataManager.Instance.IsNeedAppContentUpdate)
                {
                    Toast.MakeText(this, GetString(Resource.String.offline_content_is_already_updated), ToastLength.Short)
                         .Show();
                    return;
                }

                // Downloads content for the currently selected language, with no completion
                // callback.
                var downloadAppContentTask = new DownloadAppContentTask(this, DataManager.Instance.SelectedLanguage.LanguageId, DataManager.Instance.SelectedLanguage.LanguageCode, null);
                downloadAppContentTask.ExecuteOnExecutor(AsyncTask.ThreadPoolExecutor);

                Finish();
            }
        }

        private void SkipDownload()
        {
            Finish();
        }
    }
}
