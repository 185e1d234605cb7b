/*
 * Gives activities a shared top action bar wrapped around their own layout. The page layout that
 * holds the bar is set first, the subclass layout is inflated into its inner container, and then
 * the bar's buttons and search field are wired. Button taps and search input go to virtual hooks
 * that subclasses override: closing the activity is the default for the buttons, and search does
 * nothing by default. The search bar and the action buttons share one slot, so showing one hides
 * the other. The subtitle helpers use the same text view for either a second title line or a
 * result count.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace AthensGuide.Droid.Activities
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
	public class ActionBarActivityBase : NavDrawerActivityBase
	{
		/// <summary>
		/// Set by subclasses before they call ShowItemsNumber; zero or less shows the no-results
		/// text.
		/// </summary>
		protected int ItemsCount;

	    protected override void SetMainContentView(int layoutResourceId)
		{
			// Must come before the content view is set, since Android accepts window features only
			// before content is set.
			RequestWindowFeature(WindowFeatures.NoTitle);
            // The argument is not used here: every page gets the shared bar layout, and the
            // subclass layout is placed inside it below.
            base.SetMainContentView(Resource.Layout.page_actionbar_top);

			// Disposing these FindViewById results releases only the C# wrappers; the views stay
			// in the layout.
			using (var innerView = FindViewById<LinearLayout>(Resource.Id.innerLayout))
			{
				LayoutInflater.Inflate(layoutResourceId, innerView);
			}

			// Bindings run after inflation so that every view they look up already exists.
			ActionbarBindings();
            BottomMenuBindings();
		}

	    public void SetActionbarTitles(string title, string subtitle)
		{
			using (var txtTitle = FindViewById<TextView>(Resource.Id.txtSebUsefulTitle))
			using (var txtSubtitle = FindViewById<TextView>(Resource.Id.txtSubtitle))
			{
				// A null or empty title keeps whatever text the bar already shows.
				if (!string.IsNullOrEmpty(title))
					txtTitle.Text = title;

				if (string.IsNullOrEmpty(subtitle))
					txtSubtitle.Visibility = ViewStates.Gone;
				else
				{
					txtSubtitle.Visibility = ViewStates.Visible;
					txtSubtitle.Text = subtitle;
				}
			}
		}

		protected void ShowItemsNumber()
		{
			using (var txtSubtitle = FindViewById<TextView>(Resource.Id.txtSubtitle))
			{
				string numOfResults;
				// For example, 12 shows "12", while 0 shows the no-results string.
				if (ItemsCount > 0)
					numOfResults = ItemsCount.ToString();
				else
					numOfResults = GetString(Resource.String.Common_NoResults);
				txtSubtitle.Visibility = ViewStates.Visible;
				txtSubtitle.Text = numOfResults;
			}
		}

		protected void HideSubtitle()
		{
			using (var txtSubtitle = FindViewById<TextView>(Resource.Id.txtSubtitle))
				txtSubtitle.Visibility = ViewStates.Gone;
		}

		protected void SetActionbarColor(string colorHex)
		{
			using (var actionbar = FindViewById<LinearLayout>(Resource.Id.ActionBar))
			{
				// ParseColor reads forms such as #RRGGBB or #AARRGGBB and throws on text it cannot
				// parse.
				var color = Color.ParseColor(colorHex);
				actionbar.SetBackgroundColor(color);
			}
		}

	    protected void SetActionbarColor(Color color)
		{
			using (var actionbar = FindViewById<LinearLayout>(Resource.Id.ActionBar))
				actionbar.SetBackgroundColor(color);
		}

	    protected void SetSearchBarColor(Color color)
        {
            using (var searchbar = FindViewById<EditText>(Resource.Id.txtSearch))
                searchbar.SetBackgroundColor(color);
        }

		protected void SetupSearchBar()
		{
			using (var searchOption = FindViewById(Resource.Id.layoutSearch))
			{
				searchOption.Visibility = ViewStates.Visible;
				searchOption.Click += (sender, args) => ShowSearchBar();
			}
		}

	    protected void ClearSearchText()
	    {
			using (var edtSearch = FindViewById<EditText>(Resource.Id.txtSearch))
			{
				// Clearing the text raises TextChanged, so SearchAction is called with an empty
				// string.
				edtSearch.Text = string.Empty;
				edtSearch.ClearFocus();
				var imm = (InputMethodManager)GetSystemService(InputMethodService);
				imm.HideSoftInputFromWindow(edtSearch.WindowToken, 0);
			}
		}

	    /// <summary>
	    /// Reverses ShowSearchBar: it clears and unfocuses the field, hides the keyboard, and
	    /// brings back the search option and the action buttons.
	    /// </summary>
	    protected void HideSearchBar()
        {
			ClearSearchText();

			using (var searchOption = FindViewById(Resource.Id.layoutSearch))
			using (var actionbarActions = FindViewById(Resource.Id.ActionBarActions))
			using (var layoutSearchbar = FindViewById(Resource.Id.layoutSearchBar))
			{
				searchOption.Visibility = ViewStates.Visible;
				actionbarActions.Visibility = ViewStates.Visible;
				layoutSearchbar.Visibility = ViewStates.Gone;
			}
        }

		/// <summary>
		/// Invisible keeps the option's space in the bar, unlike the Gone used while the search bar
		/// is open.
		/// </summary>
		protected void HideSearchOption()
		{
			using (var searchOption = FindViewById(Resource.Id.layoutSearch))
				searchOption.Visibility = ViewStates.Invisible;
		}

		protected void ShowSearchOption()
		{
			using (var searchOption = FindViewById(Resource.Id.layoutSearch))
				searchOption.Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// The back arrow, mark-all and release buttons all close the activity by default;
		/// subclasses override these hooks to change that.
		/// </summary>
		protected virtual void ActionbarArrowClicked()
		{
			Finish();
		}

		protected virtual void MarkAllClicked()
		{
			Finish();
		}
        
		protected virtual void ReleaseButtonClicked()
		{
			Finish();
		}

		/// <summary>
		/// Receives the text on every edit and when the keyboard search key is pressed, and
		/// receives null when the search bar is closed; it does nothing by default.
		/// </summary>
		protected virtual void SearchAction(string searchText)
		{
		}

		private void ActionbarBindings()
		{
			using (var back = FindViewById(Resource.Id.actionbarback))
				back.Click += (sender, args) =>
				{
					// The handlers cast sender instead of using the local, because that wrapper is
					// disposed when the using block ends.
					AnimateClick((View) sender);
					ActionbarArrowClicked();
				};

			using (var markAll = FindViewById(Resource.Id.layoutMarkAllAsRead))
				markAll.Click += (sender, args) =>
				{
					AnimateClick((View) sender);
					MarkAllClicked();
				};

			using (var release = FindViewById(Resource.Id.layoutReleaseAll))
				release.Click += (sender, args) =>
				{
					AnimateClick((View) sender);
					ReleaseButtonClicked();
				};

			using (var filter = FindViewById(Resource.Id.layoutSearch))
				filter.Click += (sender, args) => ShowSearchBar();

			using (var searchOff = FindViewById(Resource.Id.btnSearchOff))
				searchOff.Click += (sender, args) =>
				{
                    // HideSearchBar clears the field, which reports an empty string through
                    // TextChanged first, so an override sees an empty string and then null.
                    HideSearchBar();
					SearchAction(null);
                };

			using (var edtSearch = FindViewById<EditText>(Resource.Id.txtSearch))
			{
				edtSearch.TextChanged += (sender, args) => SearchAction(args.Text.ToString());

				edtSearch.EditorAction += (sender, args) =>
				{
					// Other editor actions, such as Done or Next, are ignored.
					if (args.ActionId != ImeAction.Search)
						return;
					var et = (EditText) sender;
					et.ClearFocus();
					var imm = (InputMethodManager)GetSystemService(InputMethodService);
					imm.HideSoftInputFromWindow(et.WindowToken, 0);
					SearchAction(et.Text);
				};
			}
		}

        private void ShowSearchBar()
        {
            using (var searchOption = FindViewById(Resource.Id.layoutSearch))
            using (var actionbarActions = FindViewById(Resource.Id.ActionBarActions))
            using (var layoutSearchbar = FindViewById(Resource.Id.layoutSearchBar))
            using (var edtSearch = FindViewById<EditText>(Resource.Id.txtSearch))
            {
                // The search option and the action buttons give up their place to the search bar.
                searchOption.Visibility = ViewStates.Gone;
                actionbarActions.Visibility = ViewStates.Gone;
                layoutSearchbar.Visibility = ViewStates.Visible;

                // If the field is not focusable in touch mode, RequestFocus has no effect while
                // the screen is in touch mode, and the keyboard would not open.
                edtSearch.FocusableInTouchMode = true;
                edtSearch.RequestFocus();
                var imm = (InputMethodManager)GetSystemService(InputMethodService);
                imm.ShowSoftInput(edtSearch, ShowFlags.Implicit);                
            }
        }
	}
}
