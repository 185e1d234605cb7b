/*
 * Offers checkboxes for downloading offline maps and photos, keeping the download button enabled
 * only while at least one box is checked. Both checkbox handlers call ToggleDownloadBtn. Pressing
 * download shows a short toast naming the chosen content, and skip just finishes the activity.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using Activity = Android.App.Activity;

namespace AthensGuide.Droid.Dialogs
{
    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DialogOfflineContent : Activity
    {
        private CheckBox _mapsBox;
        private CheckBox _photosBox;
        private Button _downloadBtn;

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);
            SetContentView (Resource.Layout.dialog_offline_content);
            Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            UiBindings();
        }

        private void UiBindings()
        {
            _downloadBtn = FindViewById<Button>(Resource.Id.OfflineDialogDownloadBtn);
            // Starts disabled; only a checkbox change calls ToggleDownloadBtn to re-evaluate it.
            _downloadBtn.Enabled = false;
            _downloadBtn.Click += (sender, e) => { DownloadOfflineContent(); };

            FindViewById(Resource.Id.OfflineDialogSkipBtn).Click += (sender, e) => { SkipDownload();};

            _mapsBox = FindViewById<CheckBox>(Resource.Id.OfflineDialogMapBox);
            _mapsBox.CheckedChange += (sender, args) => { ToggleDownloadBtn(); };

            _photosBox = FindViewById<CheckBox>(Resource.Id.OfflineDialogPhotosBox);
            _photosBox.CheckedChange += (sender, args) => { ToggleDownloadBtn(); };
        }

        /// <summary>
        /// Enabled when either box is checked and disabled when neither is, so every change of
        /// either box re-evaluates both.
        /// </summary>
        private void ToggleDownloadBtn()
        {
            if(_mapsBox.Checked || _photosBox.Checked)
                _downloadBtn.Enabled = true;
            else
                _downloadBtn.Enabled = false;
        }

        private void DownloadOfflineContent()
        {
            // Fallback text used when neither box is checked; otherwise the checks run in order,
            // so both boxes checked gives the combined message before either single-box message.
            string toastString = "Something is wrong";
            if (_photosBox.Checked && _mapsBox.Checked)
                toastString = "downloading both elements";
                else if(_photosBox.Checked)
                toastString = "downloading photos";
                else if (_mapsBox.Checked)
                toastString = "downloading maps";

             Toast.MakeText(this, toastString, ToastLength.Short).Show();
        }

        private void SkipDownload()
        {
            Finish();
        }
    }
}
