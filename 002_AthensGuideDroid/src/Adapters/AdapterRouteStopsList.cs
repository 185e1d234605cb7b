using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Util;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Data;
using ImageViews.Rounded;
using AthensGuide.Data;
using Activity = Android.App.Activity;


namespace AthensGuide.Droid.Adapters
{
    /// <summary>
    /// Lists the stops of a route with photo, name and a visited toggle that writes straight to the
    /// database.
    /// </summary>
    public class AdapterRouteStopsList : BaseAdapter<RouteStop>
    {
        private List<RouteStop> _routeStops;
        private Activity _context;
        private string _languageCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="AthensGuide.Droid.Adapters.AdapterRouteStopsList"/> class.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="routeStops">Route stops.</param>
        public AdapterRouteStopsList(Activity context, List<RouteStop> routeStops)
        {
            _routeStops = routeStops;
            _context = context;
            _languageCode = _context.GetString(Resource.String.LanguageCode);
        }

        /// <summary>
        /// Sets the route stops.
        /// </summary>
        /// <param name="routeStops">Route stops.</param>
        public void SetRouteStops(List<RouteStop> routeStops)
        {
            // The caller must call NotifyDataSetChanged after swapping the stops.
            _routeStops = routeStops;
        }

        /// <summary>
        /// Gets the item ID at a specific position.
        /// </summary>
        /// <returns>The item ID.</returns>
        /// <param name="position">Position.</param>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// The number of items in the data set.
        /// </summary>
        /// <value>The count.</value>
        public override int Count
        {
            get
            {
                // Unlike AdapterRoutes there is no null check, so the list must never be null.
                return _routeStops.Count;
            }
        }

        /// <summary>
        /// Gets the item at a specific position in the data set.
        /// </summary>
        /// <param name="position">Position.</param>
        public override RouteStop this[int position]
        {
            get { return _routeStops[position]; }
        }

        /// <summary>
        /// Gets the view.
        /// </summary>
        /// <returns>The view.</returns>
        /// <param name="position">Position.</param>
        /// <param name="convertView">Convert view.</param>
        /// <param name="parent">Parent.</param>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            RouteStop routestop = _routeStops[position];

            if (convertView == null)
            {
                holder = new ViewHolder();
                convertView = _context.LayoutInflater.Inflate(Resource.Layout.ListItem_RouteStop, null);
                holder.Image = convertView.FindViewById<RoundedImageView>(Resource.Id.RouteStopItem_Image);
                holder.Title = convertView.FindViewById<TextView>(Resource.Id.RouteStopItem_Title);
				holder.CheckBox = convertView.FindViewById<ImageButton>(Resource.Id.RouteStopItem_CheckBox);

                // Attached once per inflated row. It reads holder.RouteStop at click time, so
                // after recycling it acts on whichever stop is bound now.
                holder.CheckBox.Click += (sender, args) =>
                {
                    SelectRouteStop(holder, holder.RouteStop);
                };

				convertView.Tag = holder;
            }
            else
            {
                holder = (ViewHolder)convertView.Tag;
            }

            try
            {
				// Cleared first so a recycled row never shows the previous stop's photo while this
				// one loads.
				holder.Image.SetImageBitmap(null);

                Photo photo = null;
                // A connection is opened per row bind and disposed straight away; the photo lookup
                // runs on the UI thread.
                using (Database database = Droid.Data.SqlConnection.GetDatabase())
                {
                    photo = database.GetPhoto(routestop.MainPhotoId);
                }

                if(photo != null)
                {
					// The bitmap is disposed right after being set; this disposes only the managed
					// wrapper the ImageView is given.
					using (Bitmap b = Droid.Helpers.GetBitmapFromPhoto(_context.Resources, photo, 0, 0, true, Droid.Resource.Drawable.general_image))
					{
						holder.Image.SetImageBitmap(b);
					}
                }
                else
                {
                    // Stops without a main photo get the rounded placeholder.
                    holder.Image.SetImageResource(Droid.Resource.Drawable.general_image_rounded);
                }

                holder.Title.Text = routestop.Name;
                // The holder keeps its own selected flag so clicks can toggle it without reloading
                // the row.
                holder.isSelected = routestop.Visited;
                holder.RouteStop = routestop;

				if(holder.isSelected)
				{
				    holder.CheckBox.SetImageResource(Droid.Resource.Drawable.routes_ischecked);
				}
				else
				{
					holder.CheckBox.SetImageResource(Droid.Resource.Drawable.routes_isunchecked);
				}

            }
            catch (Exception exception)
            {
                Log.Error("AdapterRouteStopsList", exception.Message);
            }
			return convertView;
        }

		private class ViewHolder : Java.Lang.Object
		{
			public RoundedImageView Image;
			public TextView Title;
			public ImageButton CheckBox;
            public bool isSelected;
            public RouteStop RouteStop;
        }

        /// <summary>
        /// Flips the holder's visited state, updates the icon and stores the new state. The
        /// RouteStop object in the list is updated as well, so a rebind shows the current state.
        /// </summary>
        private void SelectRouteStop(ViewHolder holder, RouteStop routeStop)
        {
            using (Database database = SqlConnection.GetDatabase())
            {
                if (!holder.isSelected)
                {
                    holder.CheckBox.SetImageResource(Resource.Drawable.routes_ischecked);
                    holder.isSelected = true;
                    routeStop.Visited = true;
                    // A stop without an Id saves against id 0 through GetValueOrDefault.
                    database.UpsertRouteStopVisited(true, routeStop.Id.GetValueOrDefault());
                }
                else
                {
                    holder.CheckBox.SetImageResource(Resource.Drawable.routes_isunchecked);
                    holder.isSelected = false;
                    routeStop.Visited = false;
                    database.UpsertRouteStopVisited(false, routeStop.Id.GetValueOrDefault());
                }
            }
        }
    }
}
