/*
 * Shows one route, chosen by an index into an array of route ids carried in the intent, both on
 * first launch and when a reordered intent arrives. The route, its stops and its main photo are
 * read on a background task. A continuation then fills the title, description and card image on
 * the UI thread and builds one row per stop. Each stop's photo comes from the stop itself, its
 * related attraction or its related company, with companies fetched in one batched query. Tapping
 * a stop's check image flips and stores its visited state.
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

using ImageViews.Rounded;

using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;

namespace AthensGuide.Droid.Activities
{
	[Activity (ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]			
	public class RouteDetailsActivity : ActionBarActivityBase {

		private readonly Dictionary<int, View> _uiViews = new Dictionary<int, View>();

		/// <summary>
		/// _itemIndex and _itemIds come from the intent; _itemIds[_itemIndex] is the id of the
		/// route shown.
		/// </summary>
		private int _itemIndex;
		private const string LogTag = "RouteDetailsActivity";
		private int[] _itemIds;
		private string _languageCode;
		private LinearLayout routeStopList;
		private TextView description;
		private TextView showMore;
		/// <summary>
		/// Set once the ellipsis check has produced an answer, so later layout passes leave the
		/// show-more link alone.
		/// </summary>
		private bool descriptionInitialized;
		/// <summary>
		/// Filled on the background task in GetRoute and read on the UI thread by
		/// ShowRouteStopsList.
		/// </summary>
		private List<RouteStop> _routeStops;
		private string _routeDaysStringFormat;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			this.SetMainContentView(Resource.Layout.RouteDetailedDetails);
			this.SetActionbarTitles(this.GetString (Resource.String.tw_bottom_navigation_popular_routes), string.Empty);
			this.HideBottomMenuButtons();
			_languageCode = GetString (Resource.String.tw_language);
			_routeDaysStringFormat = GetString (Resource.String.tw_route_details_days);
			routeStopList = FindViewById<LinearLayout> (Resource.Id.RouteStopList);
			// Sends the first intent through OnNewIntent, so first launch and a relaunch with
			// ReorderToFront share one path. Android delivers the relaunch to OnNewIntent of the
			// existing instance.
			this.OnNewIntent(this.Intent);
		}

		protected override void OnNewIntent (Intent intent)
		{
			base.OnNewIntent (intent);
			_itemIndex = intent.GetIntExtra(Data.Constants.ExtrasKeyItemIndex, 0);
			_itemIds = intent.GetIntArrayExtra (Data.Constants.ExtrasKeyItemsList);
			// A missing id array, or an index past its end, finishes the activity. For example,
			// with three ids, index 3 fails and index 2 loads the third route. A missing index
			// extra defaults to 0.
			if (_itemIds == null || _itemIds.Length <= _itemIndex) {
				Log.Error ("error", "wrong intent parameters passed");
				this.Finish ();
				return;
			}

			this.GetRoute ();
		}

		private void HideBottomMenuButtons()
		{
			var menuButton = this.FindViewById(Resource.Id.showfilter_button);
			menuButton.Visibility = ViewStates.Gone;
		}

		private void GetRoute()
		{
			Helpers.BlockUi (this);
			
			Route route = null;
			Photo routeImage = null;
			// The id is read on the UI thread before the task starts, so the worker only uses the
			// captured value.
			var routeId = _itemIds [_itemIndex];
			Task.Factory.StartNew (() => 
			                       {
				// route and routeImage are locals captured by both lambdas; the continuation reads
				// them after the worker ends. The route's photo id is read right after the lookup,
				// so a missing route faults the task. The continuation runs anyway, finds route
				// null, and ShowRoute finishes the activity.
				using(var db = SqlConnection.GetDatabase()) {
					route = db.GetRoute (routeId);
					_routeStops = db.GetRouteStops(routeId).ToList ();
					routeImage = db.GetPhoto (route.MainPhotoId);
				}
				
			}).ContinueWith (
				task => 
			{
				// The scheduler below is captured on the UI thread, so this continuation can touch
				// views.
				this.ShowRoute (route, routeImage);
				Helpers.UnBlockUi ();
			},
				TaskScheduler.FromCurrentSynchronizationContext ());
		}
		
		private void ShowRoute(Route route, Photo image)
		{
			if (route == null)
			{
				Log.Error("Error", "could not find event with the specified id");
				Finish();
				return;
			}
			
			using (var title = (TextView) FindViewById(Resource.Id.chosen_route_title)) {
				title.Text = route.Title;
			}
			
			description = (TextView) FindViewById(Resource.Id.RouteDescription);
			description.Text = route.Description;
			
			using (var mapButton = (ImageButton) FindViewById(Resource.Id.showMapOnCard)) {
				mapButton.Click += delegate(object sender, EventArgs args) {
					ShowRouteOnMap(route.Id);
				};
			}

			var cardImage = (ImageView) FindViewById(Resource.Id.card);
			// Clears any image left from a route shown earlier before deciding what to show.
			cardImage.SetImageBitmap(null);
			// Only routes with IsPublic above zero show the card image and use the route title in
			// the action bar. Other routes hide the card and keep the generic title.
			if (route.IsPublic > 0) {
				this.SetActionbarTitles(route.Title, string.Empty);
				if (image != null) {
					using (Bitmap bitmap = Helpers.GetBitmapFromPhoto (this.Resources, image, 0, 0, false, Resource.Drawable.photo_card)) {
						cardImage.SetImageBitmap (bitmap);
					}
				}
				else {
					cardImage.SetImageResource(Resource.Drawable.photo_card);
				}
			}
			else {
				cardImage.Visibility = ViewStates.Gone;
			}
			
			this.ShowRouteStopsList();

			showMore = (TextView) FindViewById (Resource.Id.show_more_less_button);
			showMore.Text = this.GetString (Resource.String.tw_route_details_label_show_more);
			// Removing before adding keeps a single handler when ShowRoute runs again for a new
			// intent.
			showMore.Click -= ShowMoreClicked;
			showMore.Click += ShowMoreClicked;

			// GlobalLayout fires on every layout pass; CheckIfEllipsized acts only until it has
			// given an answer once.
			description.ViewTreeObserver.GlobalLayout += delegate(object sender, EventArgs args) {
					this.CheckIfEllipsized(description);
            };
		}

		
		
		private void ShowMoreClicked(object sender, EventArgs args)
		{
			this.TextViewController(description, showMore);
		}

		private void CheckIfEllipsized(TextView descr)
		{
			var layout = descr.Layout;
			
			// Layout is null until the TextView has been laid out, and zero lines gives no answer;
			// both cases leave the flag unset so a later pass retries. A positive ellipsis count
			// on the last shown line means text was cut off. For example, when three lines are
			// shown of five needed, the link appears.
			if(layout != null && !descriptionInitialized) {
				int lines = layout.LineCount;
				if(lines > 0) {
					if(layout.GetEllipsisCount(lines-1) > 0) {
						showMore.Visibility = ViewStates.Visible;
					}
					else {
						showMore.Visibility = ViewStates.Gone;
					}
					descriptionInitialized = true;
				}
			}
			
		}
		
		private void TextViewController(TextView description, TextView showmore)
		{
			// MaxLines of 3 marks the collapsed state. A tap then expands to unlimited lines with
			// no ellipsis and offers "show less"; any other value collapses back to three lines
			// ending in an ellipsis.
			if(description.MaxLines == 3) {
				description.SetMaxLines(int.MaxValue);
				description.Ellipsize = null;
				showmore.Text = this.GetString(Resource.String.tw_route_details_label_show_less);
			}
			else {
				description.SetMaxLines(3);
				description.Ellipsize = Android.Text.TextUtils.TruncateAt.End;
				showmore.Text = this.GetString(Resource.String.tw_route_details_label_show_more);
			}
		}
				
		
		private void ShowRouteStopsList()
		{
			var companyIds = new List<int> ();
			List<Company> companies;
			// Clearing first lets a rebuild for a new route start from an empty list.
			routeStopList.RemoveAllViews ();
			
			using (Database db = SqlConnection.GetDatabase ()) {
				// First pass resolves photo ids. A stop keeps its own photo, or else takes its
				// attraction's photo, or else its business id is collected so that all needed
				// companies come back in one GetCompanies call.
				foreach (RouteStop routeStop in _routeStops) {
					if (routeStop.MainPhotoId != 0) {
						routeStop.MainPhotoId = routeStop.MainPhotoId;
					} else if (routeStop.RelatedAttractionId != 0) {
						routeStop.MainPhotoId = db.GetAttraction (routeStop.RelatedAttractionId, _languageCode).MainPhotoId;
					} else {
						companyIds.Add (routeStop.RelatedBusinessId);
					}
				}
				
				companies = db.GetCompanies(_languageCode, companyIds).ToList();
			
				foreach (RouteStop routeStop in _routeStops) 
				{
					// Second pass builds one row per stop, in the order of _routeStops.
					View routeStopItem = LayoutInflater.Inflate(Resource.Layout.RouteStopItem, null);
					ImageView checkbox = routeStopItem.FindViewById<ImageView>(Resource.Id.RouteStopVisitedButton);
					
					routeStopItem.FindViewById<TextView>(Resource.Id.RouteStopTitle).Text = routeStop.Name;
					
					// Find gives null if the company was not returned, so the photo is only
					// taken from a company that was found.
					if (routeStop.RelatedBusinessId != 0 && companies.Any()) {
						var company = companies.Find(c => c.CompanyId == routeStop.RelatedBusinessId);
						if (company != null) {
							routeStop.MainPhotoId = company.MainPhotoId;
						}
					}
					
					this.SetRouteStopImage(routeStopItem.FindViewById<RoundedImageView>(Resource.Id.RouteStopImage), routeStop);
					this.SetRouteStopVisitStatus(checkbox, routeStop);
					
					// The foreach variable is a fresh one on each iteration, so each handler
					// toggles its own stop.
					checkbox.Click += delegate(object sender, EventArgs args) {
						this.SelectRouteStop(checkbox, routeStop);
					};
					
					// AddView is posted to the main looper, so rows are added in order once the
					// current UI-thread work returns.
					using (var h = new Handler(Looper.MainLooper)) {
						h.Post(() => routeStopList.AddView (routeStopItem));
					}
				}
			}
		}
		
		private void SetRouteStopImage(RoundedImageView rImage, RouteStop routestop)
		{
			// Clears the view first, and shows the portrait placeholder when no photo is found for
			// the stop's MainPhotoId.
			rImage.SetImageBitmap(null);
			Photo image = null;
			using (var db = SqlConnection.GetDatabase()) {
				image = db.GetPhoto(routestop.MainPhotoId);
			}
			if (image != null) {
				using (var bitmap = Helpers.GetBitmapFromPhoto(this.Resources, image, 0, 0, true, Resource.Drawable.photo_card))
				{
					rImage.SetImageBitmap(bitmap);
				}
			}
			else {
				rImage.SetImageResource(Resource.Drawable.photo_card_portrait);
			}
		}
		
		private void SetRouteStopVisitStatus(ImageView checkbox, RouteStop routestop)
		{
			if (routestop.Visited)
				checkbox.SetImageResource(Resource.Drawable.round_check_button_green);
			else
				checkbox.SetImageResource(Resource.Drawable.round_check_button_white);
		}
		
		private void SelectRouteStop(ImageView checkbox, RouteStop routeStop)
		{
			using(var db = SqlConnection.GetDatabase ()) {
				// Toggles in three steps: the icon, the stored visited flag, then the in-memory
				// flag that the next tap reads. GetValueOrDefault turns a missing Id into 0.
				if (!routeStop.Visited) {
					checkbox.SetImageResource (Resource.Drawable.round_check_button_green);
					db.UpsertRouteStopVisited (true, routeStop.Id.GetValueOrDefault ());
					routeStop.Visited = true;
				} else {
					checkbox.SetImageResource (Resource.Drawable.round_check_button_white);
					db.UpsertRouteStopVisited (false, routeStop.Id.GetValueOrDefault ());
					routeStop.Visited = false;
				}
			}
		}
		
		private void ShowRouteOnMap(int routeId)
		{
			var i = new Intent(this, typeof(MapActivity));
			i.SetFlags(ActivityFlags.ReorderToFront);
			// The map receives the current route's id from the id array under the item-index key,
			// plus a one-element type array marking it as a route. ReorderToFront brings an open
			// MapActivity forward.
			i.PutExtra(Data.Constants.ExtrasKeyItemIndex, _itemIds[_itemIndex]);
			i.PutExtra(Data.Constants.ExtrasKeyItemsType, new int[] { (int) Constants.PointType.Route });
			this.StartActivity(i);
		}
	}
}
