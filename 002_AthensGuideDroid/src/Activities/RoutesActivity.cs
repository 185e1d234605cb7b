/*
 * Lists the logged-in user's routes, read on a background task and shown through an AdapterRoutes
 * that is created once and refreshed on later loads. The screen width measured in OnCreate is
 * passed to the adapter. Tapping a row opens RouteDetailsActivity with the row position and the
 * ids of all loaded routes, so the details screen can look up the id by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;

namespace AthensGuide.Droid.Activities
{
	[Activity (ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class RoutesActivity : ActionBarActivityBase
	{
		private List<Route> _routes;
		private int _screenWidth;
		
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			
			this.RequestWindowFeature(WindowFeatures.NoTitle);
			this.SetMainContentView(Resource.Layout.ShowRoutes);
			this.SetActionbarTitles(this.GetString(Resource.String.tw_bottom_navigation_popular_routes), string.Empty);
			this.HideBottomMenuButtons();

			using (var listView = base.FindViewById<ListView>(Resource.Id.RouteList))
			{
				listView.ItemClick += delegate(object sender, Android.Widget.AdapterView.ItemClickEventArgs args) {
					this.StartRouteDetailsActivity(args.Position);
				};
			}
			
			// Must run before ShowRoutesList, because the adapter is built with _screenWidth.
			Point size = new Point();
			this.WindowManager.DefaultDisplay.GetSize(size);
			_screenWidth = size.X;
			
			this.ShowRoutesList();
		}
		
		protected override void OnResume ()
		{
			base.OnResume ();
		}
		
		private void HideBottomMenuButtons()
		{
			var menuButton = this.FindViewById(Resource.Id.showfilter_button);
			menuButton.Visibility = ViewStates.Gone;
		}
		
		private void ShowRoutesList()
		{
			Helpers.BlockUi (this);
			
			Task.Factory.StartNew (() => 
				{
					using (var db = SqlConnection.GetDatabase ()) {
						// Needs a logged-in user. If this read throws, the faulted branch below
						// logs the error and unblocks the UI without touching the list.
						_routes = db.GetUserRoutes (DataManager.Instance.LoggedInUser.Id).ToList ();
					}

				}).ContinueWith (task => 
				                 { 
					if (task.IsFaulted) {
						Log.Error ("RoutesActivity", task.Exception.ToString ());
						Helpers.UnBlockUi ();
						return;
					}
					using (var listView = FindViewById<ListView> (Resource.Id.RouteList)) {
						if (listView.Adapter == null) {
							listView.Adapter = new AdapterRoutes (this, _routes, _screenWidth);
						} else {
							// On a reload, the existing adapter receives the new list and the view
							// scrolls back to the first item after any headers.
							var routesAdapter = listView.Adapter as AdapterRoutes;
							routesAdapter.SetRoutes (_routes);
							routesAdapter.NotifyDataSetChanged ();
							listView.SetSelectionAfterHeaderView ();
						}
					}

					// The empty view shows only when no routes were loaded.
					FindViewById (Resource.Id.emptyElement).Visibility = _routes.Any () ? ViewStates.Gone : ViewStates.Visible;
					Helpers.UnBlockUi ();

				}, TaskScheduler.FromCurrentSynchronizationContext ());
		}

		private void StartRouteDetailsActivity (int position)
		{
			var i = new Intent (this, typeof (RouteDetailsActivity));
			i.SetFlags (ActivityFlags.ReorderToFront);
			i.PutExtra (Data.Constants.ExtrasKeyItemIndex, position);
			// Ids are taken in _routes order, which is the adapter's order, so position indexes
			// the tapped route. For example, position 2 with ids {7, 9, 4} opens route 4.
			var ids = _routes.Select (h => h.Id).ToArray ();
			i.PutExtra (Data.Constants.ExtrasKeyItemsList, ids);
			this.StartActivity(i);
		}
	}
}
