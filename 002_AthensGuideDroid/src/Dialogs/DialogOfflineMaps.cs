/*
 * Asks whether to download offline maps before returning to the map. Download, skip and the back
 * key each set an OK result carrying the same "skip" result extra and then finish. Download first
 * starts a DownloadMapTask with this activity as its context.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AthensGuide.Droid.AsyncTasks;

namespace AthensGuide.Droid.Dialogs
{
    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DialogOfflineMaps : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.dialog_offline_maps);
            Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            UiBindings();
        }

        /// <summary>
        /// Back is handled like skip: the result is set before Finish so the calling activity
        /// receives it.
        /// </summary>
        public override void OnBackPressed()
        {
            Intent resultIntent = new Intent(this, typeof (Activities.MapActivity));
            const string dialogResult = "skip";
            resultIntent.PutExtra("garmelor.extra.DIALOG_RESULT", dialogResult);
            SetResult(Result.Ok, resultIntent);
            Finish();
        }

        private void UiBindings()
        {
            FindViewById(Resource.Id.OfflineMapsDialogDownloadBtn).Click += (sender, e) => { DownloadOfflineMaps(); };

            FindViewById(Resource.Id.OfflineMapsDialogSkipBtn).Click += (sender, e) => { SkipDownload(); };
        }

        private void DownloadOfflineMaps()
        {
            // The task is started and the activity finishes right away without waiting for the
            // download.
            var downloadMap = new DownloadMapTask(this);
            downloadMap.Execute();

            Intent resultIntent = new Intent(this, typeof (Activities.MapActivity));
            const string dialogResult = "skip";
            resultIntent.PutExtra("garmelor.extra.DIALOG_RESULT", dialogResult);
            SetResult(Result.Ok, resultIntent);
            Finish();
        }

        private void SkipDownload()
        {
            Intent resultIntent = new Intent(this, typeof(Activities.MapActivity));
            const string dialogResult = "skip";
            resultIntent.PutExtra("garmelor.extra.DIALOG_RESULT", dialogResult);
            SetResult(Result.Ok, resultIntent);
            Finish();
        }
    }
}
