/*
 * Base for list adapters that show one of two sources, all items or favourites, filtered by a
 * search text and sorted by the active tab. Every public change (new items, new favourites, new
 * tab) goes through FilterItems, and so does a direct search. FilterItems picks the source,
 * filters it and hands it to UpdateListUi, which sorts it with the subclass's ordering hooks and
 * compares item ids to decide whether the shown list changed and needs a refresh. The boolean
 * results let callers skip a second NotifyDataSetChanged when one was already sent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Android.Content;
using Android.Views;
using Android.Widget;

using Res = AthensGuide.Helpers.HelperFunctions;
using Data = AthensGuide.Data;

namespace AthensGuide.Droid.Adapters
{
    public abstract class AdapterTabsBase<T> : BaseAdapter<T>
    {
        protected enum SelectedTab
        {
            Distance,
            Name,
            Rating,
            Favorite,
            Date
        }
        protected Context Context;

        /// <summary>
        /// Full data set. FavItems is filled by the subclass in LoadFavorites, and ShownItems holds
        /// the filtered, sorted list that the list view reads.
        /// </summary>
        protected List<T> AllItems;
        protected List<T> FavItems;
        protected List<T> ShownItems;

        /// <summary>
        /// Favourite ids are kept as a set so SetFavorites can compare them by content, regardless
        /// of order or duplicates.
        /// </summary>
        protected HashSet<int> FavItemIds;

        protected string LanguageCode;
        protected View NoResultView;

        /// <summary>
        /// Distance label format and the reference coordinates, held as strings and chosen in
        /// SetLocation.
        /// </summary>
        protected string DistanceFormat;
        protected string Longitude;
        protected string Latitude;
        protected SelectedTab ActiveTab;

        /// <summary>
        /// Last search text, reapplied whenever the items, tab or favourites change. Null or empty
        /// means no filter.
        /// </summary>
        string _filterText;

        protected AdapterTabsBase(Context context, List<T> allItems, List<int> favIds, View noResultsView, SelectedTab activeTab)
        {
            Context = context;
            AllItems = allItems;
            // Until the first FilterItems call, the shown list is the unsorted, unfiltered source
            // list itself.
            ShownItems = allItems;
            FavItemIds = new HashSet<int>(favIds);
            LanguageCode = context.GetString(Resource.String.LanguageCode);
            NoResultView = noResultsView;
            ActiveTab = activeTab;
            SetLocation(Droid.Data.LocationListenerSingleton.Instance.CurrentLocation);
        }

        public void SetItems(List<T> items)
        {
            AllItems = items;
            // New items clear the search. The reference location is refreshed before filtering so
            // that distance ordering uses the current position.
            _filterText = null;
            SetLocation(Droid.Data.LocationListenerSingleton.Instance.CurrentLocation);
            FilterItems(_filterText);
        }
        public void SetFavorites(List<int> favIds)
        {
            var newFavIds = new HashSet<int>(favIds);

            // The same ids in any order mean there is nothing to do, so there is no reload and no
            // refresh.
            if (FavItemIds.SetEquals(newFavIds))
            {
                return;
            }

            FavItemIds = newFavIds;
            // Favourites are reloaded before filtering because on the favourites tab FilterItems
            // reads FavItems.
            LoadFavorites();

            if (FilterItems(_filterText))
            {
                return;
            }

            NotifyDataSetChanged();
        }

        public bool FilterItems(string searchText)
        {
            var sourceList = ActiveTab == SelectedTab.Favorite ? FavItems : AllItems;
            // With no search the source list is passed on unchanged. UpdateListUi stores a copy of
            // whatever list it receives.
            var filteredItems = string.IsNullOrEmpty(searchText) ? sourceList : sourceList.Where(h => ItemInSearchText(h, searchText)).ToList();
            _filterText = searchText;
            return UpdateListUi(filteredItems);
        }
        protected abstract void LoadFavorites();
        protected abstract bool ItemInSearchText(T item, string searchText);

        public void OrderByName()
        {
            // Leaving the favourites tab always triggers a refresh, even when the sorted ids match
            // what is already shown. A switch between two sort tabs is refreshed only when the id
            // sequence actually changes.
            bool needsRefresh = ActiveTab == SelectedTab.Favorite;
            ActiveTab = SelectedTab.Name;
            if (!FilterItems(_filterText) && needsRefresh)
            {
                NotifyDataSetChanged();
            }
        }

        public void OrderByDistance()
        {
            bool needsRefresh = ActiveTab == SelectedTab.Favorite;
            ActiveTab = SelectedTab.Distance;
            if (!FilterItems(_filterText) && needsRefresh)
            {
                NotifyDataSetChanged();
            }
        }

        public void OrderByRating()
        {
            bool needsRefresh = ActiveTab == SelectedTab.Favorite;
            ActiveTab = SelectedTab.Rating;
            if (!FilterItems(_filterText) && needsRefresh)
            {
                NotifyDataSetChanged();
            }
        }

        public void OrderByDate()
        {
            bool needsRefresh = ActiveTab == SelectedTab.Favorite;
            ActiveTab = SelectedTab.Date;
            if (!FilterItems(_filterText) && needsRefresh)
            {
                NotifyDataSetChanged();
            }
        }

        public void ShowFavorites()
        {
            ActiveTab = SelectedTab.Favorite;
            if (FilterItems(_filterText))
            {
                return;
            }

            NotifyDataSetChanged();
        }

        protected abstract IEnumerable<T> OrderByDistance(IEnumerable<T> source);
        protected abstract IEnumerable<T> OrderByName(IEnumerable<T> source);
        protected abstract IEnumerable<T> OrderByRating(IEnumerable<T> source);
        protected abstract IEnumerable<T> OrderByDate(IEnumerable<T> source);
        protected abstract IEnumerable<int> SelectItemIds(IEnumerable<T> source);

        public List<T> Items
        {
            get { return ShownItems; }
        }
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

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            NoResultView?.Dispose();
        }

        public sealed override void NotifyDataSetChanged()
        {
            base.NotifyDataSetChanged();
            // The no-results view is visible exactly when the shown list is empty.
            if (NoResultView != null)
            {
                NoResultView.Visibility = ShownItems.Any() ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        /// <summary>
        /// The Favorite tab has no ordering branch, so favourites keep the order of their source
        /// list. Old and new ids are compared in order: shown [3, 1, 2] and new [1, 2, 3] differ,
        /// so the list is replaced and refreshed. Equal sequences return false and leave the view
        /// alone.
        /// </summary>
        private bool UpdateListUi(List<T> newList)
        {
            if (ActiveTab == SelectedTab.Distance)
            {
                newList = OrderByDistance(newList).ToList();
            }
            else if (ActiveTab == SelectedTab.Name)
            {
                newList = OrderByName(newList).ToList();
            }
            else if (ActiveTab == SelectedTab.Rating)
            {
                newList = OrderByRating(newList).ToList();
            }
            else if (ActiveTab == SelectedTab.Date)
            {
                newList = OrderByDate(newList).ToList();
            }

            var currIds = SelectItemIds(ShownItems);
            var newIds = SelectItemIds(newList);
            if (currIds.SequenceEqual(newIds))
            {
                return false;
            }

            ShownItems = new List<T>(newList);
            NotifyDataSetChanged();
            return true;
        }

        private void SetLocation(Android.Locations.Location currentLoc)
        {
            // Without a location fix, distances are measured from fixed city-centre coordinates
            // and labelled with a different format string.
            if (currentLoc == null)
            {
                DistanceFormat = Context.GetString(Resource.String.DistanceMetersFromMonastiraki);
                Longitude = AthensGuide.Helpers.Constants.CityCenterLongitude;
                Latitude = AthensGuide.Helpers.Constants.CityCenterLatitude;
            }
            else
            {
                DistanceFormat = Context.GetString(Resource.String.DistanceMetersFromYou);
                // Invariant culture keeps a dot as the decimal separator whatever the device
                // locale.
                Longitude = currentLoc.Longitude.ToString(CultureInfo.InvariantCulture);
                Latitude = currentLoc.Latitude.ToString(CultureInfo.InvariantCulture);
            }
        }

    }
}
