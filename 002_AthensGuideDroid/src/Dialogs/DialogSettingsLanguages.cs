/*
 * Lists the languages stored in the database as rows with a name, a flag and a selected marker,
 * and switches the app language when a row is tapped. InflateLanguages builds the rows and caches
 * the languages in _languages, and OnLanguageClicked uses the id stored in the row's Tag to find
 * the matching entry. A language already on the device is applied at once. Otherwise, after online
 * and busy checks, DownloadAppContentTask fetches it and then calls SetLanguage, which saves the
 * choice, applies the locale and restarts at the main menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using Task = System.Threading.Tasks.Task;
using Object = Java.Lang.Object;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.AsyncTasks;

namespace AthensGuide.Droid.Dialogs
{
    using Helpers = AthensGuide.Droid.Helpers;
    using Activity = Android.App.Activity;

    [Activity(Theme = "@style/NoTitleDialog", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DialogSettingsLanguages : Activity
    {
        /// <summary>
        /// Filled by InflateLanguages and read by OnLanguageClicked; each row's Tag holds a
        /// LanguageId from this list.
        /// </summary>
        private List<Language> _languages;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.setting_language_dialog);
            Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

            using (var backButton = FindViewById(Resource.Id.title_bar_back))
            {
                backButton.Click += delegate { Finish(); };
                ((View)backButton.Parent).Visibility = ViewStates.Visible;
            }

            InflateLanguages();
        }

        private void InflateLanguages()
        {
            // Rows are appended to this container in the order GetLanguages returns them.
            var languagesListLayout = FindViewById<ViewGroup>(Resource.Id.languages_list_layout);

            using (var db = SqlConnection.GetDatabase())
            {
                _languages = db.GetLanguages().ToList();
            }

            // Inflate views
            foreach (var lang in _languages)
            {
                var view = LayoutInflater.From(this).Inflate(Resource.Layout.selecct_language_item, null);

                // set language name
                var langNameTextView = view.FindViewById<TextView>(Resource.Id.language_name);
                // Resource names are built from the language code; for code "en" the lookup is
                // select_lang_name_en, and an id of 0 or less leaves the layout's default text.
                int stringResourceId = Helpers.GetStringResourceIdentifier("select_lang_name_" + lang.LanguageCode);
                if (stringResourceId > 0)
                {
                    langNameTextView.SetText(stringResourceId);
                }

                // set flag icon
                var flagImageView = view.FindViewById<ImageView>(Resource.Id.flag_icon);
                flagImageView.SetMinimumWidth(langNameTextView.Width);
                // The flag follows the same pattern, for example flag_en; if no such drawable
                // exists the image is left unchanged.
                int drawableId = Helpers.GetDrawableResourceIdentifier("flag_" + lang.LanguageCode);
                if (drawableId > 0)
                {
                    flagImageView.SetImageResource(drawableId);
                }

                // If language is selected show the "active" icon
                if (lang.IsSelected > 0)
                {
                    // IsSelected is an integer flag where any positive value means selected.
                    view.FindViewById<ImageView>(Resource.Id.selected_arrow).SetImageResource(Resource.Drawable.language_active_indicator);
                }

                // Save language id in view
                view.Tag = lang.LanguageId;

                // One shared handler serves all rows, and it tells them apart by the Tag set
                // above.
                view.Click += OnLanguageClicked;

                languagesListLayout.AddView(view);
            }
        }

        private void OnLanguageClicked(object sender, EventArgs eventArgs)
        {
            var clickedView = (View)sender;

            // The Tag was set from this same list, so First finds a match for any row built by
            // InflateLanguages.
            int selectedLangId = (int)clickedView.Tag;
            Language selectedLang = _languages.First(l => l.LanguageId == selectedLangId);

            // if already selected do nothing
            if (selectedLang.IsSelected > 0)
            {
                return;
            }

            // If language is already present on the device set as selected and reload the app to apply the changes
            if (selectedLang.IsDownloaded > 0)
            {
                // Content for this language is already downloaded (IsDownloaded > 0), so it can be
                // applied without a network call.
                SetLanguage(selectedLang.LanguageId);
            }
            else
            {
                // Check connectivity before proceed with the downloads
                if (!Helpers.IsOnline(this, GetString(Resource.String.turn_wireless_connection)))
                {
                    return;
                }

                // Check if another download task is alreadty running
                if (DataManager.Instance.IsDownloadingContent)
                {
                    // Only one content download may run at a time, tracked by
                    // DataManager.IsDownloadingContent.
                    Toast.MakeText(this, Resource.String.cannot_be_executed_if_another_download_runn, ToastLength.Short).Show();
                    return;
                }

                // spinning progress indicator
                clickedView.FindViewById(Resource.Id.downloading_progress_bar).Visibility = ViewStates.Visible;
                // While downloading, the tapped row shows a spinner in place of the selected
                // arrow, and the flag stays visible.
                clickedView.FindViewById(Resource.Id.selected_arrow).Visibility = ViewStates.Invisible;
                clickedView.FindViewById(Resource.Id.flag_icon).Visibility = ViewStates.Visible;

                // New language is not downloaded - start downloading it
                var downloadAppContentTask = new DownloadAppContentTask(this, selectedLangId, selectedLang.LanguageCode, () => { SetLanguage(selectedLang.LanguageId); });
                downloadAppContentTask.ExecuteOnExecutor(AsyncTask.ThreadPoolExecutor);
            }
        }
        
        /// <summary>
        /// Marks the language selected in the database first, because Helpers.SetLocale(this) is
        /// then applied before the main menu is restarted with ClearTop and NewTask.
        /// </summary>
        private void SetLanguage(int languageId)
        {
            using (var db = SqlConnection.GetDatabase())
            {
                db.SetLanguageSelected(languageId);
            }
            
            Helpers.SetLocale(this);
            
            // Create new intent
            var intent = new Intent(this, typeof(Activities.MainMenuActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            intent.AddFlags(ActivityFlags.NewTask);
            StartActivity(intent);
        }
    }
}
