/*
 * Lists FavoriteWrapper items of five model types in one Android list, sorted by distance from a
 * reference point. The reference point is either fixed city-center coordinates or the device's
 * current location, chosen by a flag and resolved in SetLocation, which also picks the matching
 * distance text format. SetFavorites replaces and re-sorts the list, and GetView hands each row to
 * the view holder for the item's point type, along with the shared area, category and format data.
 * FavoriteWrapper gives the five model types one shape, exposing the point type, id and
 * coordinates used for sorting and for choosing a view.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Activities;
using AthensGuide.Droid.Data;
using Constants = AthensGuide.Helpers.Constants;

namespace AthensGuide.Droid.Adapters
{
    public class AdapterFavorites : BaseAdapter<FavoriteWrapper>
    {
        private readonly List<Area> _areas;
        private readonly List<SubCategory> _subCategories;
        private readonly List<CategoryFoodFun> _foodFunCats;
        /// <summary>
        /// Kept sorted nearest first relative to _latitude and _longitude; SetFavorites replaces
        /// the whole list rather than changing it in place.
        /// </summary>
        private List<FavoriteWrapper> _items;

        /// <summary>
        /// The reference point and its distance format; SetLocation sets all four together, and
        /// they must be set before any sort, because the sort key reads _latitude and _longitude.
        /// </summary>
        private bool _useCityCenter;
        private string _distanceFormat;
        private string _longitude;
        private string _latitude;

        private readonly string _priceFormat;
        private readonly string _languageCode;
        private readonly string _distanceCenterFormat;
        private readonly string _distanceHereFormat;

        public AdapterFavorites(Context context, IEnumerable<FavoriteWrapper> favorites, 
            List<Area> areas, List<SubCategory> subCats,  List<CategoryFoodFun> foodFunCats, bool useCityCenter)
        {
            _distanceHereFormat = context.GetString(Resource.String.distance_away);
            _distanceCenterFormat = context.GetString(Resource.String.distance_center);
            _useCityCenter = useCityCenter;
            // Must run before the sort below, because the ordering key reads _latitude and
            // _longitude, which stay null until SetLocation fills them.
            SetLocation();
            _items = favorites.OrderBy(f => AthensGuide.Helpers.HelperFunctions.DistanceTo(_latitude, _longitude, f.Latitude, f.Longitude)).ToList();

            _areas = areas;
            _subCategories = subCats;
            _foodFunCats = foodFunCats;

            _priceFormat = context.GetString(Resource.String.attraction_price);
            _languageCode = context.GetString(Resource.String.language_code);
        }

        /// <summary>
        /// Re-reads the reference point only when the city-center flag changes; with the flag
        /// unchanged, the location captured earlier is reused, so a moving device is not re-sorted
        /// against its new position here.
        /// </summary>
        public void SetFavorites(IEnumerable<FavoriteWrapper> favorites, bool useCityCenter)
        {
            var hasChangedLocation = false;
            if (_useCityCenter != useCityCenter)
            {
                hasChangedLocation = true;
                _useCityCenter = useCityCenter;
                SetLocation();
            }

            var ordered = favorites.OrderBy(f => AthensGuide.Helpers.HelperFunctions.DistanceTo(_latitude, _longitude, f.Latitude, f.Longitude));
            // SequenceEqual uses default equality and FavoriteWrapper does not override Equals, so
            // the list counts as unchanged only when the same wrapper instances come back in the
            // same order, and then no redraw happens. A changed reference point always redraws,
            // since every distance may differ.
            if (!hasChangedLocation && ordered.SequenceEqual(_items))
            {
                return;
            }
            _items = ordered.ToList();
            NotifyDataSetChanged();
        }

        public override int Count => _items.Count;

        public override FavoriteWrapper this[int position] => _items[position];

        /// <summary>
        /// The id is the row position, so it changes whenever SetFavorites reorders the list.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Android requires every value from GetItemViewType to lie between 0 and ViewTypeCount
        /// minus one, so the numeric PointType values must fit within the count of
        /// FavoriteFragmentTypes.
        /// </summary>
        public override int ViewTypeCount => FavoritesActivity.FavoriteFragmentTypes.Count;

        public override int GetItemViewType(int position)
        {
            return (int) _items[position].PointType;
        }

        /// <summary>
        /// A recycled convertView arrives per view type, so each case can cast its Tag to its own
        /// holder type; an unknown point type returns null.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var context = parent.Context;
            var viewType = GetItemViewType(position);

            switch (viewType)
            {
                case (int) Constants.PointType.Hotel:
                    HotelViewHolder hotelVh;
                    if (convertView == null)
                    {
                        var inflater = LayoutInflater.From(context);
                        convertView = HotelViewHolder.InflateConvertView(inflater);
                        hotelVh = new HotelViewHolder(convertView);
                    }
                    else
                    {
                        hotelVh = (HotelViewHolder)convertView.Tag;
                    }

                    // Favorites pass null favorite and trip id sets, so HotelViewHolder.FillHolder
                    // hides both the favorite and the trip marker.
                    hotelVh?.FillHolder(context, _items[position].Hotel, _areas, _longitude, _latitude,
                                _distanceFormat, _priceFormat, null, null);
                    break;
                case (int)Constants.PointType.Company:
                    CompanyViewHolder companyVh;
                    if (convertView == null)
                    {
                        var inflater = LayoutInflater.From(context);
                        convertView = CompanyViewHolder.InflateConvertView(inflater);
                        companyVh = new CompanyViewHolder(convertView);
                    }
                    else
                    {
                        companyVh = (CompanyViewHolder)convertView.Tag;
                    }

                    companyVh.FillHolder(context, _items[position].Company, _foodFunCats, _areas,
                                _latitude, _longitude, _distanceFormat, _priceFormat, null);
                    break;
                case (int)Constants.PointType.Event:
                    EventViewHolder eventVh;
                    if (convertView == null)
                    {
                        var inflater = LayoutInflater.From(context);
                        convertView = EventViewHolder.InflateConvertView(inflater);
                        eventVh = new EventViewHolder(convertView);
                    }
                    else
                    {
                        eventVh = (EventViewHolder)convertView.Tag;
                    }

                    eventVh.FillHolder(context, _items[position].Event, _subCategories, _areas,
                                _longitude, _latitude, _distanceFormat, _languageCode, false);
                    break;
                case (int)Constants.PointType.Activity:
                // Activities and attractions share one layout and holder type; whichever wrapper
                // property is not null decides which FillHolder overload runs.
                case (int)Constants.PointType.Attraction:
                    AttractionActivityViewHolder attractionVh;
                    if (convertView == null)
                    {
                        var inflater = LayoutInflater.From(context);
                        convertView = AttractionActivityViewHolder.InflateConvertView(inflater);
                        attractionVh = new AttractionActivityViewHolder(convertView);
                    }
                    else
                    {
                        attractionVh = (AttractionActivityViewHolder)convertView.Tag;
                    }

                    // Each FavoriteWrapper constructor sets exactly one model property, so a
                    // non-null Activity means Attraction is null.
                    if (_items[position].Activity != null)
                    {
                        attractionVh.FillHolder(
                            context, _items[position].Activity, _subCategories, _areas, null, _latitude,
                            _longitude, _distanceFormat);
                    }
                    else
                    {
                        attractionVh.FillHolder(context, _items[position].Attraction, _subCategories, 
                            _areas, null, _latitude, _longitude, _distanceFormat, false);
                    }
                    break;
                default:
                    return null;
            }

            return convertView;
        }

        /// <summary>
        /// Stores the reference coordinates as strings, the form DistanceTo takes, and picks the
        /// matching format: distance from the center or from here.
        /// </summary>
        private void SetLocation()
        {
            if (_useCityCenter)
            {
                _distanceFormat = _distanceCenterFormat;
                // Syntagma
                _longitude = Constants.CityCenterLongitude;
                _latitude = Constants.CityCenterLatitude;
            }
            else
            {
                _distanceFormat = _distanceHereFormat;
                // Invariant culture keeps a period as the decimal separator, so 37.98 stays
                // "37.98" even under a locale that writes "37,98".
                _longitude = LocationListenerSingleton.Instance.CurrentLocation.Longitude.ToString(CultureInfo.InvariantCulture);
                _latitude = LocationListenerSingleton.Instance.CurrentLocation.Latitude.ToString(CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// Gathers five model types into one list item: the point type, id and coordinates for sorting
    /// and view choice, plus the model itself in the one property that matches its type, with the
    /// other four left null.
    /// </summary>
    public class FavoriteWrapper
    {
        /// <summary>
        /// Joins the numeric point type and the item id, so items of different types that share an
        /// id stay distinct; for example, a type value of 3 and an id of 15 give "3-15".
        /// </summary>
        public string Id => $"{(int)PointType}-{ItemId}";

        public Constants.PointType PointType { get; private set; }

        public int ItemId { get; private set; }

        public string Longitude { get; private set; }

        public string Latitude { get; private set; }

        public Hotel Hotel { get; private set; }

        public Attraction Attraction { get; private set; }

        public Event Event { get; private set; }

        public Company Company { get; private set; }

        public Activity Activity { get; private set; }

        /// <summary>
        /// Each constructor reads the model's own id property and copies its coordinate strings; a
        /// null model throws NullReferenceException on the first member access.
        /// </summary>
        public FavoriteWrapper(Hotel item)
        {
            PointType = Constants.PointType.Hotel;
            ItemId = item.HotelId;
            Longitude = item.Longitude;
            Latitude = item.Latitude;
            Hotel = item;
        }

        public FavoriteWrapper(Attraction item)
        {
            PointType = Constants.PointType.Attraction;
            ItemId = item.AttractionId;
            Longitude = item.Longitude;
            Latitude = item.Latitude;
            Attraction = item;
        }

        public FavoriteWrapper(Event item)
        {
            PointType = Constants.PointType.Event;
            ItemId = item.EventId;
            Longitude = item.Longitude;
            Latitude = item.Latitude;
            Event = item;
        }

        public FavoriteWrapper(Company item)
        {
            PointType = Constants.PointType.Company;
            ItemId = item.CompanyId;
            Longitude = item.Longitude;
            Latitude = item.Latitude;
            Company = item;
        }

        public FavoriteWrapper(Activity item)
        {
            PointType = Constants.PointType.Activity;
            ItemId = item.ActivityId;
            Longitude = item.Longitude;
            Latitude = item.Latitude;
            Activity = item;
        }
    }
}
