/*
 * Keeps a map from page position to live fragment for a view pager, so commands from the host can
 * reach the fragments the pager currently holds. GetItem returns the mapped fragment, or asks the
 * subclass for a new one and stores it. Each DestroyItem overload drops the entry before the base
 * class tears the page down. Per-page commands act only when the given position is in the map, and
 * broadcast commands reach every mapped fragment.
 */
using System;
using System.Collections.Generic;
using Android.Support.V4.App;
using Android.Views;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Fragments;

namespace AthensGuide.Droid.Adapters
{
    public abstract class PagerAdapterBase<TFragmentType> : FragmentStatePagerAdapter where TFragmentType : Fragment, IPageFragment
    {
        /// <summary>
        /// Holds only pages not yet destroyed; a position appears at most once, because GetItem
        /// checks before adding.
        /// </summary>
        protected readonly Dictionary<int, TFragmentType> ActiveFragments = new Dictionary<int, TFragmentType>();

        protected PagerAdapterBase(FragmentManager fm) : base(fm)
        {
        }

        public override Fragment GetItem(int position)
        {
            if (ActiveFragments.ContainsKey(position))
                return ActiveFragments[position];

            var newInstance = GetFragmentInstance(position);
            ActiveFragments.Add(position, newInstance);

            return newInstance;
        }

        /// <summary>
        /// Both overloads remove the entry, so the map stays in step whichever one the pager calls.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            ActiveFragments.Remove(position);
            base.DestroyItem(container, position, objectValue);
        }

        public override void DestroyItem(View container, int position, Java.Lang.Object objectValue)
        {
            ActiveFragments.Remove(position);
            base.DestroyItem(container, position, objectValue);
        }

        protected abstract TFragmentType GetFragmentInstance(int position);

        /// <summary>
        /// Does nothing if that page is not live; for example, when pages 1 to 3 are held, a call
        /// for page 5 is dropped.
        /// </summary>
        public void FilterItems(string filterText, int currentPage)
        {
            if (ActiveFragments.ContainsKey(currentPage))
                ActiveFragments[currentPage].FilterItems(filterText);
        }

        public void SetFavorites()
        {
            foreach (var fragment in ActiveFragments.Values)
                fragment.UpdateFavIds();
        }

        public void FiltersChanged()
        {
            foreach (var fragment in ActiveFragments.Values)
                fragment.UpdateListData();
        }

        public void ChangeTitle(int currentPage)
        {
            if (ActiveFragments.ContainsKey(currentPage))
                ActiveFragments[currentPage].ChangeTitle();
        }

        public void ShowMap(int currentPage)
        {
            if (ActiveFragments.ContainsKey(currentPage))
                ActiveFragments[currentPage].ShowMap();
        }

        /// <summary>
        /// Returns null when the page has no live fragment.
        /// </summary>
        public Filter GetCurrentPageFilters(int currentPage)
        {
            if (ActiveFragments.ContainsKey(currentPage))
                return ActiveFragments[currentPage].GetUsedFilters();
            return null;
        }
    }
}
