/*
 * Fills a plain LinearLayout with one row per event and reuses the rows already present instead of
 * relying on list recycling. Each row carries an EventViewHolder in its Tag and is filled with the
 * favourite flag and a distance. The distance is measured from fixed city centre coordinates or
 * from the device location, as SetLocation decides. SetItems skips unchanged input, adds or trims
 * rows to match the count, and wires a click that raises ItemClick with the row position.
 * SetFavorites forces a full rebind.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Graphics;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using Android.Content;
using Android.Views;

namespace AthensGuide.Droid.Adapters
{
    public class AdapterEntertainmentEvent
    {
        private readonly LinearLayout _listContainer;
        private readonly List<SubCategory> _subCategories;
        private readonly List<Area> _areas;
        private readonly View _noResultsView;
        private readonly string _languageCode;

        private List<Event> _events;
        private HashSet<int> _favIds;
        /// <summary>
        /// This flag selects the location mode. SetLocation keeps _distanceFormat, _longitude and
        /// _latitude in step with it.
        /// </summary>
        private bool _useCityCenter;
        private string _distanceFormat;
        /// <summary>
        /// Coordinates are kept as invariant-culture strings, the form handed on to
        /// HelperFunctions.DistanceTo.
        /// </summary>
        private string _longitude;
        private string _latitude;

        /// <summary>
        /// Listeners get AdapterView.ItemClickEventArgs with only the position filled in; the
        /// parent and view are null and the id is 0.
        /// </summary>
        public delegate void ItemClickDelegate(object sender, AdapterView.ItemClickEventArgs args);
        public event ItemClickDelegate ItemClick;

        public AdapterEntertainmentEvent(LinearLayout listContainer, List<Area> areas, List<SubCategory> subCategories, List<int> favIds, View noResultsView, bool useCityCenter)
        {
            _listContainer = listContainer;
            _subCategories = subCategories;
            _areas = areas;
            _favIds = new HashSet<int>(favIds ?? new List<int>());
            _noResultsView = noResultsView;
            // The app language code is later used to build the CultureInfo for date text.
            _languageCode = listContainer.Context.GetString(Resource.String.AppLanguageCode);

            _useCityCenter = useCityCenter;
            // Location fields must be set before the first SetItems call, because every row's
            // distance uses them.
            SetLocation();
        }

        public List<Event> Items
        {
            get
            {
                return _events;
            }
        }
        /// <summary>
        /// An unchanged favourite set returns early. Otherwise _events is cleared so the id
        /// comparison in SetItems cannot skip, and the same list is rebound with the new flags.
        /// </summary>
        public void SetFavorites(List<int> favIds)
        {
            var newFavIds = new HashSet<int>(favIds);
            if (newFavIds.SetEquals(_favIds))
            {
                return;
            }

            _favIds = newFavIds;
            var currentEvents = _events;
            _events = null;
            SetItems(currentEvents, _useCityCenter);
        }

        /// <summary>
        /// Skips rebinding when the new list has the same event ids as the current one, in the
        /// same order and with the same location mode.
        /// </summary>
        public void SetItems(List<Event> events, bool useCityCenter)
        {
            if (_events != null && _useCityCenter == useCityCenter)
            {
                var eventIds = events.Select(e => e.EventId).ToList();
                // For example, old ids [4,7] and new ids [4,7] in the same mode return early,
                // while [7,4] rebinds everything.
                if (eventIds.SequenceEqual(_events.Select(e => e.EventId)))
                {
                    return;
                }
            }

            // A change of mode re-reads the location; the early return above cannot have fired,
            // because it requires equal modes.
            if (_useCityCenter != useCityCenter)
            {
                _useCityCenter = useCityCenter;
                SetLocation();
            }

            _events = events;
            // The no-results view is shown only for an empty list.
            _noResultsView.Visibility = events.Any() ? ViewStates.Gone : ViewStates.Visible;
            var context = _listContainer.Context;
            for (int i = 0; i < events.Count; i++)
            {
                View view;
                EventViewHolder viewHolder;
                // Existing rows are reused by index. Their Tag is an EventViewHolder because every
                // row added below gets one from its constructor.
                if (i < _listContainer.ChildCount)
                {
                    view = _listContainer.GetChildAt(i);
                    viewHolder = (EventViewHolder)view.Tag;
                }
                else
                {
                    view = EventViewHolder.InflateConvertView(LayoutInflater.From(context));
                    viewHolder = new EventViewHolder(view);
                    _listContainer.AddView(view);
                }

                var ev = events[i];
                viewHolder.FillHolder(context, ev, _subCategories, _areas, _longitude, _latitude, _distanceFormat, _languageCode, _favIds.Contains(ev.EventId));
                // The stored position lets the click handler map the row back into Items.
                viewHolder.ItemPosition = i;
                // Removing before adding keeps a single handler on a reused row, so one tap raises
                // ItemClick once.
                view.Click -= EventViewOnClick;
                view.Click += EventViewOnClick;
            }

            // For example, 5 existing rows and 3 events remove 2 views starting at index 3.
            int countDiff = _listContainer.ChildCount - events.Count;
            if (countDiff > 0) // remove excess views in case it had previously had more items
            {
                _listContainer.RemoveViews(events.Count, countDiff);
            }
        }

        /// <summary>
        /// Reads the position from the row's holder and raises ItemClick only when a listener is
        /// attached.
        /// </summary>
        private void EventViewOnClick(object sender, EventArgs eventArgs)
        {
            int itemPos = ((EventViewHolder)((View)sender).Tag).ItemPosition;

            if (ItemClick != null)
            {
                ItemClick(sender, new AdapterView.ItemClickEventArgs(null, null, itemPos, 0));
            }
        }

        private void SetCellInfo(View cell, Event ev, Context context)
        {
            Photo photo = null;
            using (Database db = SqlConnection.GetDatabase())
            {
               photo = db.GetPhoto(ev.MainPhotoId);
            }

            using (Bitmap bmEvent = Helpers.GetBitmapFromPhoto(context.Resources, photo, 80, 80, false, Resource.Drawable.notext))
            {
                var eventImage = cell.FindViewById<ImageView>(Resource.Id.event_image);
                eventImage.SetImageBitmap(bmEvent);
            }

            var eventTitle = cell.FindViewById<TextView>(Resource.Id.event_title);
            eventTitle.Text = ev.Title;

            DateTime? dtEvDate = HelperFunctions.DateTimeFromString(ev.DateFrom);
            var eventDate = cell.FindViewById<TextView>(Resource.Id.event_date);
            if (dtEvDate != null)
            {
                eventDate.Visibility = ViewStates.Visible;
                var cultureInfo = new CultureInfo(_languageCode);
                eventDate.Text = dtEvDate.Value.ToString("ddd, MMM dd", cultureInfo);
            }
            else
            {
                eventDate.Visibility = ViewStates.Gone;
            }

            var eventArea = UiMethods.GetAreaText(_areas, ev.AreaId, ev.MainAreaId);
            View eventAreaBox = cell.FindViewById(Resource.Id.ent_event_area_box);
            if (string.IsNullOrEmpty(eventArea))
            {
                eventAreaBox.Visibility = ViewStates.Gone;
            }
            else
            {
                eventAreaBox.Visibility = ViewStates.Visible;
                cell.FindViewById<TextView>(Resource.Id.event_area).Text = eventArea;
            }

            var distance = HelperFunctions.DistanceTo(_latitude, _longitude, ev.Latitude, ev.Longitude);
            var eventDistance = cell.FindViewById<TextView>(Resource.Id.event_distance);
            if (distance < Double.MaxValue)
            {
                eventDistance.Visibility = ViewStates.Visible;
                eventDistance.Text = String.Format(_distanceFormat, distance.ToString("0.0"));
            }
            else
            {
                eventDistance.Visibility = ViewStates.Gone;
            }

            if (_favIds.Contains(ev.EventId))
            {
                var favImg = cell.FindViewById(Resource.Id.event_fav);
                favImg.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// In device mode the location is read once, here. Later movement is not reflected until
        /// the mode changes and this runs again.
        /// </summary>
        private void SetLocation()
        {
            Context context = _listContainer.Context;
            if (_useCityCenter)
            {
                _distanceFormat = context.GetString(Resource.String.CenterDistance);
                _longitude = AthensGuide.Helpers.Constants.CityCenterLongitude;
                _latitude = AthensGuide.Helpers.Constants.CityCenterLatitude;
            }
            else
            {
                _distanceFormat = context.GetString(Resource.String.DistanceFormat);
                _longitude = LocationListenerSingleton.Instance.CurrentLocation.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
                _latitude = LocationListenerSingleton.Instance.CurrentLocation.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }
}
