/*
 * Provides the shared navigation-drawer shell for activities. A subclass calls SetMainContentView
 * with its own layout; that method inflates the drawer layout, places the subclass layout inside
 * it, fills in the user's name and wires every drawer item. Drawer items and most bottom-menu
 * buttons go through StartActivityIfNotCurrent, which closes the drawer, skips navigating to the
 * activity already shown and can finish the current one when FinishOnLeave is set. Login state is
 * cached in a field and compared with DataManager on each OnResume, so the drawer's login, signup,
 * logout and name views switch only when the state has changed.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

using AthensGuide.Droid.AsyncTasks;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.Dialogs;
using AthensGuide.Droid.Views;

namespace AthensGuide.Droid.Activities
{
	/// <summary>
	/// Base for activities that host the drawer. Subclasses must call SetMainContentView before
	/// anything uses _drawer, because OnBackPressed and the drawer methods use it without a null
	/// check.
	/// </summary>
	[Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class NavDrawerActivityBase : FragmentActivity
	{
		/// <summary>
		/// When a subclass sets this, leaving through StartActivityIfNotCurrent or ShowMap also
		/// finishes the current activity, so it does not stay in the back stack.
		/// </summary>
		protected bool FinishOnLeave;
		/// <summary>
		/// Read from the tw_language string resource in OnCreate, so it follows the resource
		/// configuration in use.
		/// </summary>
		protected string LanguageCode;

		/// <summary>
		/// The login state the drawer UI was last set to. It starts as true, so the first OnResume
		/// switches to the logged-out views only when nobody is logged in; for a logged-in user,
		/// SetMainContentView has already filled in the name.
		/// </summary>
		private bool _isUserLogedIn = true;
		private DrawerLayout _drawer;


		//
		// ACTIVITY EVENTS
		//
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			LanguageCode = GetString (Resource.String.tw_language);
		}
		
		protected override void OnResume()
		{
			base.OnResume ();
			// Picks up a login or logout that happened in another activity, such as LoginActivity,
			// while this one was in the background.
			CheckLoginStatusChange ();
		}

        public override void OnBackPressed()
        {
            // Back first closes an open drawer; only when the drawer is closed does it leave the
            // activity.
            if (_drawer.IsDrawerOpen(GravityCompat.Start))
            {
                CloseDrawer();
            }
            else
            {
                base.OnBackPressed();
            }
        }


		//
		// PROTECTED METHODS
		//
		protected virtual void SetMainContentView(int layoutResourceId)
		{
			// The drawer layout becomes the root content view, and the subclass layout is inflated
			// into its main_content_layout container, so both share one view tree.
			SetContentView (Resource.Layout.NavDrawer);
			// Disposing these wrappers releases only the managed peer; the views stay in the
			// hierarchy.
			using (var mainContentContainer = FindViewById<LinearLayout>(Resource.Id.main_content_layout))
			{
				LayoutInflater.Inflate (layoutResourceId, mainContentContainer);
			}
			_drawer = FindViewById<DrawerLayout> (Resource.Id.nav_drawer_drawer);

			// Only the logged-in case is handled here; the logged-out views are set by
			// LoginStatusChanged, called from OnResume.
			if (DataManager.Instance.IsUserLoggedIn)
			{
				using (var usernameValue = FindViewById<TextView> (Resource.Id.username_value))
				{
					usernameValue.Text = DataManager.Instance.LoggedInUser.FirstName + " " + DataManager.Instance.LoggedInUser.LastName;
				}
			}

			// Must run after SetContentView, because every drawer item is looked up by id and none
			// is checked for null.
			NavDrawerBindigs ();
		}



		/// <summary>
		/// Each bottom button is optional and is skipped when the current layout has none. Calling
		/// this more than once attaches the handlers again, so each click would then run them
		/// twice.
		/// </summary>
		protected void BottomMenuBindings()
		{
			using (var menuButton = this.FindViewById(Resource.Id.menu_button))
			{
				if (menuButton != null)
				{
					menuButton.Click += (sender, e) =>
					{
						this.AnimateClick ((sender as View));
						this.OpenDrawer ();
					};
				}
			}

			using (var mapButton = this.FindViewById(Resource.Id.gomap_button))
			{
				if (mapButton != null)
				{
					mapButton.Click += (sender, e) =>
					{
						this.AnimateClick ((sender as View));
						this.ShowMap ();
					};
				}
			}

			using (var listButton = this.FindViewById(Resource.Id.golist_button))
			{
				if (listButton != null)
				{
					listButton.Click += (sender, e) =>
					{
						this.AnimateClick ((sender as View));
						this.ShowList ();
					};
				}
			}

			using (var filtersButton = this.FindViewById(Resource.Id.showfilter_button))
			{
				if (filtersButton != null)
				{
					filtersButton.Click += (sender, e) =>
	                {
	                    AnimateClick((sender as View));
	                    this.ShowFilters();
	                };
				}
			}

			using (var favoritesButton = this.FindViewById(Resource.Id.showfavorites_button))
			{
				if (favoritesButton != null)
				{
					favoritesButton.Click += (sender, e) =>
					{
						this.AnimateClick ((sender as View));
						this.StartActivityIfNotCurrent (typeof(FavoritesActivity));
					};
				}
			}
		}



		/// <summary>
		/// Hides every TextView in the footer, at any depth, and leaves other views in place. It
		/// does nothing when the layout has no footer wrapper.
		/// </summary>
		protected void HideFooterText()
		{
			using (var wrapper = FindViewById<LinearLayout> (Resource.Id.footer_button_wrapper))
			{
				if (wrapper == null) {
					return;
				}
				this.HideTextviewsInside(wrapper);
			}
		}
		
		protected void OpenDrawer()
		{
			_drawer.OpenDrawer (GravityCompat.Start);
		}
		
		protected void CloseDrawer()
		{
			 _drawer.CloseDrawer (GravityCompat.Start);
		}

		protected bool IsDrawerOpen()
		{
			return _drawer.IsDrawerOpen (GravityCompat.Start);
		}

		protected bool IsDrawerVisible()
		{
			return _drawer.IsDrawerVisible (GravityCompat.Start);
		}

		/// <summary>
		/// Order matters here. The cached flag is cleared before the UI update, so the next
		/// OnResume sees no change and does not repeat it. ClearTop finishes any activities above
		/// an existing MainMenuActivity in the task.
		/// </summary>
		protected void LogUserOut()
		{
			DataManager.Instance.LogOut ();
			this._isUserLogedIn = false;
			this.LoginStatusChanged (false);
			this.CloseDrawer ();
			var mainMenu = new Intent(this, typeof(MainMenuActivity));
			mainMenu.SetFlags (ActivityFlags.ClearTop);
			this.StartActivity (mainMenu);
		}


		protected void AnimateClick(View view)
		{
			// No animation is played while DataManager has none loaded.
			if (DataManager.Instance.ClickAnimation != null) {
				view.StartAnimation (DataManager.Instance.ClickAnimation);
			}
		}

		/// <summary>
		/// Closes the drawer, then takes one of two paths. If content has already been checked and
		/// no update is flagged, it shows a no-updates toast. Otherwise it downloads content for
		/// the selected language.
		/// </summary>
		protected void SyncAppData()
		{
			CloseDrawer ();
			if (DataManager.Instance.IsAppContentChecked && !DataManager.Instance.IsNeedAppContentUpdate) {
				var message = this.GetString(Resource.String.tw_no_new_updates_available);
				Toast.MakeText (this, message, ToastLength.Short).Show ();
				return;
			}

			var downloadContentTask = new DownloadAppContentTask (this, DataManager.Instance.SelectedLanguage.LanguageId, DataManager.Instance.SelectedLanguage.LanguageCode, null);
			// ThreadPoolExecutor lets the task run alongside other AsyncTasks instead of waiting
			// in the default serial queue.
			downloadContentTask.ExecuteOnExecutor (Android.OS.AsyncTask.ThreadPoolExecutor);
		}



		//
		// PRIVATE METHODS
		//

		private void CheckLoginStatusChange()
		{
			// Calls LoginStatusChanged only on a transition. For example, if false is cached and
			// the user is now logged in, it calls LoginStatusChanged(true) and the drawer shows
			// the logged-in views. Equal values return at once.
			bool isUserLogedIn = DataManager.Instance.IsUserLoggedIn;
			if (this._isUserLogedIn == isUserLogedIn) {
				return;
			}
			this._isUserLogedIn = isUserLogedIn;
			this.LoginStatusChanged (this._isUserLogedIn);
		}


		private void NavDrawerBindigs()
		{
			// Each drawer item is assumed to exist in the NavDrawer layout. Section items go
			// through StartActivityIfNotCurrent, which closes the drawer; the map item closes it
			// itself because ShowMap does not.
			using (var close = this.FindViewById(Resource.Id.nav_drawer_close)) {
				close.Click += delegate(object sender, EventArgs args) {
					this.StartActivityIfNotCurrent(typeof(MainMenuActivity));
				};
			}

			using (var showMap = this.FindViewById(Resource.Id.nav_drawer_maps)) {
				showMap.Click += delegate(object sender, EventArgs args) {
					CloseDrawer();
					ShowMap();
				};
			}
			
			using (var showHotels = this.FindViewById(Resource.Id.nav_drawer_hotels_section)) {
				showHotels.Click += delegate(object sender, EventArgs args) {
					this.StartActivityIfNotCurrent(typeof(HotelsActivity));
				};
			}

			using (var showSeeDo = this.FindViewById(Resource.Id.nav_drawer_see_do_section)) {
				showSeeDo.Click += delegate(object sender, EventArgs args) {
					this.StartActivityIfNotCurrent(typeof(SeeDoActivity));
				};
			}

			using (var showFoodFun = this.FindViewById(Resource.Id.nav_drawer_food_fun_section)) {
				showFoodFun.Click += delegate(object sender, EventArgs args) {
					this.StartActivityIfNotCurrent(typeof(FoodFunActivity));
				};
			}

			using (var showShopping = this.FindViewById(Resource.Id.nav_drawer_shopping_section)) {
				showShopping.Click += delegate(object sender, EventArgs args) {
					this.StartActivityIfNotCurrent(typeof(ShoppingActivity));
				};
			}

			using (var showUsefulInfo = this.FindViewById(Resource.Id.nav_drawer_useful_info_section)) {
				showUsefulInfo.Click += delegate(object sender, EventArgs args) {
					this.StartActivityIfNotCurrent(typeof(UsefulInfoActivity));
				};
			}

			using (var showEntertainment = this.FindViewById(Resource.Id.nav_drawer_Entertainment_section)) {
				showEntertainment.Click += delegate(object sender, EventArgs args) {
					this.StartActivityIfNotCurrent(typeof(EntertainmentActivity));
				};
			}

			using (var syncButton = this.FindViewById(Resource.Id.nav_drawer_sync_button)) {
				syncButton.Click += delegate(object sender, EventArgs args) {
					this.SyncAppData();
				};
			}



			using (var showTrips = this.FindViewById(Resource.Id.nav_drawer_trips)) {
				showTrips.Click += delegate(object sender, EventArgs args) {
					this.StartActivityIfNotCurrent(typeof(TripsActivity));
				};
			}

			using (var showRoutes = this.FindViewById(Resource.Id.nav_drawer_routes)) {
				showRoutes.Click += delegate(object sender, EventArgs args) {
					this.StartActivityIfNotCurrent(typeof(RoutesActivity));
				};
			}

			using (var showCoupons = this.FindViewById(Resource.Id.nav_drawer_coupons)) {
				showCoupons.Click += delegate(object sender, EventArgs args) {
					this.StartActivityIfNotCurrent(typeof(CouponsActivity));
				};
			}

			using (var showFavorites = this.FindViewById(Resource.Id.nav_drawer_favorites)) {
				showFavorites.Click += delegate(object sender, EventArgs args) {
					this.StartActivityIfNotCurrent(typeof(FavoritesActivity));
				};
			}

			using (var downloadContent = this.FindViewById(Resource.Id.nav_drawer_update_content)) {
				downloadContent.Click += delegate(object sender, EventArgs args) {
					this.DownloadUserContent();
				};
			}


			using (var login = this.FindViewById(Resource.Id.nav_drawer_login)) {
				login.Click += delegate(object sender, EventArgs args) {
					this.StartActivityIfNotCurrent(typeof(LoginActivity));
				};
			}

			using (var signup = this.FindViewById(Resource.Id.nav_drawer_signup)) {
				signup.Click += delegate(object sender, EventArgs args) {
					this.StartActivityIfNotCurrent(typeof(SignupActivity));
				};
			}


			using (var showSett = this.FindViewById(Resource.Id.nav_drawer_settings)) {
				showSett.Click += delegate(object sender, EventArgs args) {
					// The settings dialog is started by activity type, so the same current-type
					// check applies to it.
					this.StartActivityIfNotCurrent(typeof(DialogSettings));
				};
			}

			using (var logoutButton = this.FindViewById(Resource.Id.nav_drawer_logout)) {
				logoutButton.Click += delegate(object sender, EventArgs args) {
					this.LogUserOut();
				};
			}

		}


		private void DownloadUserContent()
		{
			CloseDrawer ();
			// Stops early when Helpers.IsOnline reports no connection; the no-internet message is
			// passed to it.
			if (!Helpers.IsOnline (this, GetString (Resource.String.tw_error_no_internet))) {
				return;
			}
			// The UI stays blocked while CheckForUpdatedContent runs on a background task. The
			// decision and UnBlockUi then run on the UI thread, after either starting
			// DownloadUserContentTask for the logged-in user's id or showing the no-updates toast.
			Helpers.BlockUi (this);
			Task.Factory.StartNew(() => {
				DataManager.Instance.CheckForUpdatedContent();
				this.RunOnUiThread(() => {
					if (DataManager.Instance.IsNeedUserContentUpdate) {
						var downloadUserContentTask = new DownloadUserContentTask(this, DataManager.Instance.LoggedInUser.Id);
						downloadUserContentTask.ExecuteOnExecutor(Android.OS.AsyncTask.ThreadPoolExecutor);
					}
					else {
						var message = this.GetString(Resource.String.tw_no_new_updates_available);
						Toast.MakeText (this, message, ToastLength.Short).Show ();
					}
					Helpers.UnBlockUi();
				});
			});
		}


		private void StartActivityIfNotCurrent(Type activityClassType)
		{
			// The drawer closes even when no navigation follows. The check compares the exact
			// runtime type, so a subclass of the target type still navigates.
			this.CloseDrawer ();
			if (this.GetType () == activityClassType) {
				return;
			}
			Helpers.ReorderActivityToFront (this, activityClassType);
			if (this.FinishOnLeave) {
				this.Finish();
			}
		}


		
		//
		// PRIVATE METHODS
		//

		private void SetLinearLayoutWeight(int layoutId, float weight)
		{
			// Sets the weight on the view's existing layout parameters. A missing view, or
			// parameters of another type, throws and is ignored.
			try {
				using (var layout = FindViewById<LinearLayout>(layoutId))
				{
					var layoutParameters = (LinearLayout.LayoutParams)layout.LayoutParameters;
					layoutParameters.Weight = weight;
				}
			}
			catch (Exception)
			{
			}
		}

		private void HideTextviewsInside(ViewGroup container)
		{
			if (container == null) {
				return;
			}
			// Walks the tree depth first, testing for TextView before ViewGroup. Because Android's
			// Button and EditText derive from TextView, they are hidden too rather than searched.
			for (var i = 0; i < container.ChildCount; i++)
			{
				var child = container.GetChildAt (i);
				if (child is TextView) {
					child.Visibility = ViewStates.Gone;
				}
				else if (child is ViewGroup) {
					this.HideTextviewsInside(child as ViewGroup);
				}
			}
		}



		private void UiLoggedOut()
		{
			// Each view here is looked up without a null check, so the drawer layout must contain
			// all four.
			using (var usernameWrapper = this.FindViewById (Resource.Id.username_wrapper)) {
				usernameWrapper.Visibility = ViewStates.Gone;
			}

			using (var logoutButton = this.FindViewById (Resource.Id.nav_drawer_logout)) {
				logoutButton.Visibility = ViewStates.Gone;
			}

			using (var loginButton = this.FindViewById (Resource.Id.nav_drawer_login)) {
				loginButton.Visibility = ViewStates.Visible;
			}

			using (var signupButton = this.FindViewById (Resource.Id.nav_drawer_signup)) {
				signupButton.Visibility = ViewStates.Visible;
			}

		}


		private void UiLoggedIn()
		{
			using (var usernameWrapper = this.FindViewById (Resource.Id.username_wrapper)) {
				usernameWrapper.Visibility = ViewStates.Visible;
			}

			using (var usernameValue = FindViewById<TextView> (Resource.Id.username_value)) {
				// The name is refreshed here too, since a different user may have logged in after
				// SetMainContentView filled it.
				usernameValue.Text = DataManager.Instance.LoggedInUser.FirstName + " " + DataManager.Instance.LoggedInUser.LastName;
			}

			using (var logoutButton = this.FindViewById (Resource.Id.nav_drawer_logout)) {
				logoutButton.Visibility = ViewStates.Visible;
			}

			using (var loginButton = this.FindViewById (Resource.Id.nav_drawer_login)) {
				loginButton.Visibility = ViewStates.Gone;
			}

			using (var signupButton = this.FindViewById (Resource.Id.nav_drawer_signup)) {
				signupButton.Visibility = ViewStates.Gone;
			}

		}




		protected virtual void ShowMap()
		{
			// Unlike StartActivityIfNotCurrent, this neither closes the drawer nor checks the
			// current type; it always starts the map-type dialog.
			this.StartActivity (typeof(DialogMapTypeSelect));
			if (this.FinishOnLeave) {
				this.Finish();
			}
		}
		
		/// <summary>
		/// Empty hook run by the bottom filters button; subclasses override it to show their
		/// filters.
		/// </summary>
		protected virtual void ShowFilters()
		{
		}
		
		/// <summary>
		/// Empty hook run by the bottom list button.
		/// </summary>
		protected virtual void ShowList()
		{
		}


		/// <summary>
		/// Called only on login-state transitions and from LogUserOut. An override that skips the
		/// base call leaves the drawer's login, signup, logout and name views unchanged.
		/// </summary>
		protected virtual void LoginStatusChanged(Boolean logedIn)
		{
			if (logedIn) {
				this.UiLoggedIn ();
			}
			else {
				this.UiLoggedOut ();
			}
		}
	}
}
