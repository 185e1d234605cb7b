/*
 * Binds a list of language names to popup menu rows and marks each row with one of three indicator
 * views. When the menu is not available, every row shows the same "no view" indicator. Otherwise
 * the row at the selected position shows an icon and the other rows show a plain indicator.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace AthensGuide.Droid.Adapters
{
    public class AdapterSettingsLanguages : BaseAdapter<string>
    {
        
        Activity _context;
        List<string> _languages;
        bool _isAvailableMenu;
        /// <summary>
        /// Index into _languages of the current language. It is only compared with position, so a
        /// value outside the list marks no row.
        /// </summary>
        int _selectedLanguagePos;

        public AdapterSettingsLanguages(Activity context, List<string> languages, bool isAvailableMenu, int selectedLangPos)
        {
            _context = context;
            _languages = languages;
            _isAvailableMenu = isAvailableMenu;
            _selectedLanguagePos = selectedLangPos;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get
            {
                // A null list counts as empty, so the host view shows no rows instead of failing.
                if (_languages == null)
                    return 0;
                return _languages.Count;
            }
        }
        public override string this[int position]
        {
            get
            {
                if (_languages == null)
                    return string.Empty;
                return _languages[position];
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A fresh row is inflated on every call, so each indicator view starts in its layout's
            // default state and only the one chosen below is made visible.
            convertView = _context.LayoutInflater.Inflate(Resource.Layout.popup_menu_item, null);
            using (var lbl = convertView.FindViewById<TextView>(Resource.Id.popup_menu_item))
            {
                lbl.Text = _languages[position];
            }
            if (!_isAvailableMenu)
            {
                convertView.FindViewById(Resource.Id.noviewLanguage).Visibility = ViewStates.Visible;
            }
            else
            {
                if (position == _selectedLanguagePos)
                {
                    convertView.FindViewById(Resource.Id.iconLanguage).Visibility = ViewStates.Visible;
                }
                else
                {
                    convertView.FindViewById(Resource.Id.viewLanguage).Visibility = ViewStates.Visible;
                }
            }

            return convertView;
        }

    }
}
