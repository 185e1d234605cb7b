/*
 * Stores the activity, a header list and a dictionary of string lists, and reads the localized
 * language code once at construction.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AthensGuide.Droid.Adapters;

namespace AthensGuide.Droid.Adapters
{
	public class AdapterGetToAthens
	{
	    private readonly Activity _context;
	    private readonly List<string> _listDataHeader;
	    private readonly Dictionary<string, List<string>> _listDataChild;

	    private readonly string _languageCode;

	    public AdapterGetToAthens(Activity context, List<string> listDataHeader,
	        Dictionary<string, List<string>> listDataChild)
	    {
	        _context = context;
	        _listDataChild = listDataChild;
	        _listDataHeader = listDataHeader;

	        // The code comes from string resources, so it follows whichever resource locale the
	        // activity resolves.
	        _languageCode = _context.GetString(Resource.String.language_code);
	    }
    }
}
