/*
 * Generic list adapter that keeps a full item list and the subset currently shown, and recomputes
 * both when the items, search text, ordering or favourites change. Subclasses supply title
 * matching, item ids, distance sorting and the recommended test. The base uses these to order
 * AllItems, filter ShownItems and decide whether the list needs a refresh. The reference point for
 * distances is either the city centre or the device's current location, set together with the
 * matching distance label format. Every refresh also shows the no-results view when nothing is
 * shown and hides it otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using System.Globalization;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Adapters
{
    public abstract class AdapterSearchLocationBase<T> : Android.Widget.BaseAdapter<T>
    {
        /// <summary>
        /// Ordered but unfiltered items. When no search text is set, ShownItems is this same list.
        /// </summary>
        protected List<T> AllItems;

        protected List<T> ShownItems;

        protected HashSet<int> FavIds;

        protected View NoResultsView;

        private readonly string _distanceHereFormat;

        private readonly string _distanceCenterFormat;

        protected string DistanceFormat;

        protected bool UseCityCenter;
        protected string Longitude;
        protected string Latitude;
        protected string FilterText;
        protected Constants.ListSortOrder Ordering;

        protected abstract bool ItemInSearchText(T item, string searchText);

        protected abstract IEnumerable<int> SelectItemIds(IEnumerable<T> source);

        protected abstract List<T> OrderByDistance(IEnumerable<T> items);

        protected abstract bool IsItemRecommended(T item);

        protected AdapterSearchLocationBase(Context context, List<T> items, List<int> favIds, View noResultsView, bool useCityCenter, Constants.ListSortOrder orderIndex)
        {
            // With a null context, no distance format or location is set, so DistanceFormat,
            // Latitude and Longitude stay null.
            if (context != null)
            {
               _distanceHereFormat = context.GetString(Resource.String.FormatDistanceHere);
                _distanceCenterFormat = context.GetString(Resource.String.FormatDistanceCenter);
                UseCityCenter = useCityCenter;
                SetLocation();
            }

            Ordering = orderIndex;
            // Ordering must be assigned before ApplyOrdering, which reads it. Any other ordering
            // keeps the items in the order passed in.
            ShownItems = AllItems = ApplyOrdering(items);
            // A null favourites list becomes an empty set, so FavIds is never null.
            FavIds = new HashSet<int>(favIds ?? new List<int>());
            NoResultsView = noResultsView;
        }

        public List<T> Items
        {
            get
            {
                return ShownItems;
            }
        }

        public void SetItems(List<T> items, bool useCityCenter)
        {
            if (UseCityCenter != useCityCenter)
            {
                UseCityCenter = useCityCenter;
                SetLocation();
            }
            AllItems = ApplyOrdering(items);
            // Setting items drops any active search, so all items are shown again.
            FilterText = null;
            var hasFilterChanged = FilterItems(FilterText);
            // FilterItems already notified if the visible ids changed. If they did not, the item
            // data or distances may still have changed, so one more refresh is needed.
            if (!hasFilterChanged)
            {
                NotifyDataSetChanged();
            }
        }

        public void SetFavorites(List<int> favIds)
        {
            // Unlike the constructor, this requires a non-null list. An unchanged set skips the
            // refresh.
            var newFavIds = new HashSet<int>(favIds);
            if (FavIds.SetEquals(newFavIds))
            {
                return;
            }

            FavIds = newFavIds;
            NotifyDataSetChanged();
        }

        public bool FilterItems(string searchText)
        {
            List<T> filteredItems;

            if(string.IsNullOrEmpty(searchText))
            {
                filteredItems = AllItems;
            }
            else
            {
                filteredItems = AllItems.Where(h => ItemInSearchText(h, searchText)).ToList();
            }

            FilterText = searchText;

            // Ids are compared in order, so a reordering also counts as a change. For example,
            // shown ids 3,5,8 filtered down to 3 notifies and returns true, while filtering again
            // to the same 3,5,8 returns false.
            var idsChanged = !SelectItemIds(filteredItems).SequenceEqual(SelectItemIds(ShownItems));
            ShownItems = filteredItems;
            if (idsChanged)
            {
                NotifyDataSetChanged();
                return true;
            }
            return false;
        }

        public void ChangeOrdering(Constants.ListSortOrder newOrdering)
        {
            if (Ordering == newOrdering)
                return;

            Ordering = newOrdering;
            // Reorders the already ordered AllItems and clears the search text. Switching to an
            // ordering that does not sort therefore keeps the previous sort order.
            SetItems(AllItems, UseCityCenter);
        }

        #region BaseAdapter

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return ShownItems.Count; }
        }

        public override T this[int position]
        {
            get { return ShownItems[position]; }
        }

        /// <summary>
        /// Sealed so that every refresh, from any path, also updates the no-results view.
        /// </summary>
        public sealed override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
            if (NoResultsView != null)
            {
                NoResultsView.Visibility = ShownItems.Any() ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        #endregion  BaseAdapter

        private void SetLocation()
        {
            if (UseCityCenter)
            {
                DistanceFormat = _distanceCenterFormat;
                Longitude = Constants.CityCenterLongitude;
                Latitude = Constants.CityCenterLatitude;
            }
            else
            {
                DistanceFormat = _distanceHereFormat;
                // Formatted with the invariant culture, so the decimal separator is always a dot
                // whatever the device language.
                Longitude = LocationListenerSingleton.Instance.CurrentLocation.Longitude.ToString(CultureInfo.InvariantCulture);
                Latitude = LocationListenerSingleton.Instance.CurrentLocation.Latitude.ToString(CultureInfo.InvariantCulture);
            }
        }

        private List<T> ApplyOrdering(List<T> items)
        {
            if (Ordering == Constants.ListSortOrder.ByRecommendation)
            {
                return OrderByRecommendation(items);
            }

            if (Ordering == Constants.ListSortOrder.Distance)
            {
                return OrderByDistance(items);
            }
            // Any other ordering returns the items passed in, unsorted.
            return items;
        }

        private List<T> OrderByRecommendation(List<T> items)
        {
            var retItems = new List<T>();

            // Recommended items come first, and each group is sorted by distance. For example, A
            // recommended at 2 km, B not recommended at 0.5 km and C recommended at 1 km give C,
            // A, B.
            retItems.AddRange(OrderByDistance(items.Where(IsItemRecommended)));

            retItems.AddRange(OrderByDistance(items.Where(i => !IsItemRecommended(i))));
            return retItems;
        }
    }
}
