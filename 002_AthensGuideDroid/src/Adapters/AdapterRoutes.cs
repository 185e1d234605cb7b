using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Util;
using AthensGuide.Droid.Data;
using AthensGuide.Business.Models;
using Activity = Android.App.Activity;


namespace AthensGuide.Droid.Adapters
{
    /// <summary>
    /// Lists routes with title and description; the list can be swapped with SetRoutes.
    /// </summary>
    public class AdapterRoutes : BaseAdapter<Route>
    {
        List<Route> _routes;
        Activity _context;
        private string _languageCode;
        private string _routeTitle = "{0} {1}";
        private string _routeDurationStringFormat;
        private readonly float _screenWidth;

        /// <summary>
        /// Initializes a new instance of the <see cref="AthensGuide.Droid.Adapters.AdapterRoutes"/> class.
        /// </summary>
        /// <param name="context">Context.</param>
        /// <param name="routes">Routes.</param>
        /// <param name="screenWidth">Screen width.</param>
        public AdapterRoutes(Activity context, List<Route> routes, int screenWidth)
        {
            _routes = routes;
            _context = context;
            _languageCode = _context.GetString(Resource.String.LanguageCode);
            _routeDurationStringFormat = _context.GetString(Resource.String.RouteDurationFormat);
            _screenWidth = screenWidth;
        }

        /// <summary>
        /// Sets the routes.
        /// </summary>
        /// <param name="routes">Routes.</param>
        public void SetRoutes(List<Route> routes)
        {
            // Does not call NotifyDataSetChanged; the caller must do that after replacing the
            // list.
            _routes = routes;
        }

        /// <summary>
        /// Gets the item at a specific position in the data set.
        /// </summary>
        /// <param name="position">Position.</param>
        public override Route this[int position]
        {
            get { return _routes[position]; }
        }

        /// <summary>
        /// The number of items in the data set.
        /// </summary>
        public override int Count
        {
            get
            {
                // A null route list shows as an empty list instead of throwing.
                if (_routes == null)
                    return 0;
                
                return _routes.Count;
            }
        }

        /// <summary>
        /// Gets the item ID at a specific position.
        /// </summary>
        /// <returns>The item ID.</returns>
        /// <param name="position">Position.</param>
        public override long GetItemId(int position)
        {
            // Position doubles as id, so ids are not stable across SetRoutes.
            return position;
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
			Route route = _routes[position];
			ViewHolder holder;


            if (convertView == null)
            {
                holder = new ViewHolder();
                convertView = _context.LayoutInflater.Inflate(Resource.Layout.ListItem_Route, null);
				holder.Title = convertView.FindViewById<TextView>(Resource.Id.Route_Title);
                holder.Description = convertView.FindViewById<TextView>(Resource.Id.Route_Description);
				convertView.Tag = holder;
            }
            else
            {
                holder = (ViewHolder)convertView.Tag;
            }

            try
            {
				
                holder.Title.Text = route.Title;
				holder.Description.Text = route.Description;

                // A null Description throws here after the title is set; the catch logs it and the
                // container keeps whatever visibility the recycled row had.
                if (route.Description.Length == 0)
                {
                    // Hiding the whole container, not just the text, removes its spacing for
                    // routes without a description.
                    convertView.FindViewById(Resource.Id.Route_DescriptionContainer).Visibility = ViewStates.Gone;
                }
                else
                {
                    convertView.FindViewById(Resource.Id.Route_DescriptionContainer).Visibility = ViewStates.Visible;
                }
            }
            catch (Exception exc)
            {
                // The log tag differs from the class name; search logs for "AdapterMyRoutesList".
                Android.Util.Log.Error("AdapterMyRoutesList", exc.Message); 
            }
            return convertView;
        }

        private class ViewHolder : Java.Lang.Object
        {
            public TextView Title;
            public TextView Description;
        }
    }
}
