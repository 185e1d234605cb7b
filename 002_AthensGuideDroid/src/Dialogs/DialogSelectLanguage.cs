/*
 * Forces a language choice. The dialog lists every language from the database with its name and
 * flag, and touching outside or pressing back does not close it. Tapping a language whose content
 * is downloaded selects it at once. Otherwise its content downloads in the background behind a
 * cancellable progress dialog, and the language is selected when the download finishes. Selecting
 * stores the choice, applies the locale, checks for updated content when online and restarts at
 * WalkthroughActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.AsyncTasks;
using AthensGuide.Droid.Data;
using Activity = Android.App.Activity;

namespace AthensGuide.Droid.Dialogs
{
    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class DialogSelectLanguage : Activity
    {
        private List<Language> _languages;
        /// <summary>
        /// Visible frame width measured in OnCreate and used to size the progress dialog.
        /// </summary>
        private int _screenWidth;

        protected override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            
            SetContentView (Resource.Layout.dialog_select_language);
            SetFinishOnTouchOutside(false);

            Rect displayRectangle = new Rect();
            Window.DecorView.GetWindowVisibleDisplayFrame(displayRectangle);
            this._screenWidth = displayRectangle.Width();

            using (var db = SqlConnection.GetDatabase())
            {
                // ToList reads all languages before the connection is disposed.
                _languages = db.GetLanguages().ToList();
            }

            InflateLanguages();
           
        }

 
		
        /// <summary>
        /// For each language it inflates a row and looks up its name and flag resources by language
        /// code; an identifier of 0 means no resource, and the row keeps its layout defaults.
        /// </summary>
        void InflateLanguages()
        {
            var languageContainer = FindViewById<ViewGroup>(Resource.Id.LanguageList);

            foreach (Language lang in _languages)
            {
                View langView = LayoutInflater.From(this).Inflate(Resource.Layout.select_language_item, null);

                var langName = langView.FindViewById<TextView>(Resource.Id.SelectLanguageItemName);
                int resId = Helpers.GetStringResourceIdentifier("select_lang_name_" + lang.LanguageCode);
                if (resId > 0)
                    langName.SetText(resId);

                var flagView = langView.FindViewById<ImageView>(Resource.Id.SelectLanguageCountryFlagImage);
                flagView.SetMinimumWidth(langName.Width);
                int flag = Helpers.GetDrawableResourceIdentifier("flag_" + lang.LanguageCode );
                if (flag > 0)
                    flagView.SetImageResource(flag);

                // The language id is stored as the row's tag so the click handler can find the
                // tapped language.
                langView.Tag = lang.LanguageId;
                langView.Click += OnLanguageClicked;
                languageContainer.AddView(langView);
            }
        }

        /// <summary>
        /// Guards run in order: an undownloaded language is ignored while another content download
        /// is running, then ignored when offline (IsOnline gets an error message to show). Only
        /// after both checks pass is the row marked as checked.
        /// </summary>
        private void OnLanguageClicked(object sender, EventArgs eventArgs)
        {  
            View langView = (View) sender;
            int selectedLangId = (int) langView.Tag;
            // Tags are set only from _languages, so First always finds a match.
            Language selected = _languages.First(l => l.LanguageId == selectedLangId);   

            if(selected.IsDownloaded == 0 && DataManager.Instance.IsDownloadingContent)
                return;   

            if(selected.IsDownloaded == 0 && !Helpers.IsOnline(this, GetString(Resource.String.SelectLanguageErrorDontHaveItInternet)))
                return;

            ImageView checkbox = langView.FindViewById<ImageView>(Resource.Id.SelectLanguageCheck);
            checkbox.SetImageResource(Resource.Drawable.cb_select_tick);

            View flag = langView.FindViewById(Resource.Id.SelectLanguageCountryFlagImage);
            flag.Visibility = ViewStates.Visible;

            // Downloaded content is selected immediately; otherwise selection waits for the
            // download task's completion callback.
            if (selected.IsDownloaded > 0)
                {
                    SetLanguageSelected(selectedLangId);
                }
                else //no content download
                {
                    var downloadTask = new DownloadAppContentTask(this, selectedLangId, selected.LanguageCode, () => { SetLanguageSelected(selectedLangId); });
                    // Runs on the thread-pool executor, so it is not queued behind other
                    // AsyncTasks.
                    downloadTask.ExecuteOnExecutor(AsyncTask.ThreadPoolExecutor);

                    View progressLayout = LayoutInflater.From(this).Inflate(Resource.Layout.dialog_select_lang_progress, null);
                    // 90% of the measured width, e.g. 1080 px gives 972 px.
                    progressLayout.SetMinimumWidth((int)(0.9f * _screenWidth));

             
                    int resId = Helpers.GetStringResourceIdentifier("select_lang_message_" + selected.LanguageCode);
                    if (resId > 0)
                        progressLayout.FindViewById<TextView>(Resource.Id.SelectLanguageDialogProgressLabel).SetText(resId);

                    var dialog = new AlertDialog.Builder(this).SetView(progressLayout).Create();
                    dialog.Show();

                    // Cancelling stops the task with interruption, closes the dialog and puts the
                    // row back to unchecked with its flag hidden.
                    progressLayout.FindViewById(Resource.Id.SelectLanguageDialogCancel).Click += (o, args) =>
                    {
                        downloadTask.Cancel(true);
                        dialog.Dismiss();
                        checkbox.SetImageResource(Resource.Drawable.circle_checkbox);
                        flag.Visibility = ViewStates.Invisible;
                    };
                }
        }

        /// <summary>
        /// Order matters: the choice is stored before the locale is applied, and the walkthrough
        /// starts after both.
        /// </summary>
        private void SetLanguageSelected(int languageId)
        {
            using(var db = SqlConnection.GetDatabase())
            {
                db.SetLanguageSelected(languageId);
            }

            Helpers.SetLocale(this);

            if (Helpers.IsOnline(this))
            {
                DataManager.Instance.CheckForUpdatedContent();
            }

            Intent i = new Intent(this, typeof(Activities.WalkthroughActivity));
            // ClearTop removes any activities above an existing walkthrough instance, so it
            // becomes the top of the stack.
            i.SetFlags(ActivityFlags.ClearTop);
            StartActivity(i);      
            Finish();

            // No enter animation (0) and a slide-out exit, applied to the transition started just
            // above.
            OverridePendingTransition(0, Resource.Animation.slide_out_left);
        }

        public override void OnBackPressed()
        {
          // override back to  block back
        }
    }
}
