/*
 * Builds one entertainment page for each category in the given list, in list order; the page count
 * follows the list, and each fragment is made from the category at its position.
 */
using System.Collections.Generic;
using Android.Support.V4.App;
using AthensGuide.Droid.Fragments;
using AthensGuide.Helpers;

namespace AthensGuide.Droid.Adapters
{
    public class PagerAdapterEntertainment : PagerAdapterBase<FragmentEntertainment>
    {
        private readonly List<GeneralCategory> _pageCategories;

        public PagerAdapterEntertainment(FragmentManager fm, List<GeneralCategory> categories) : base(fm)
        {
           _pageCategories = categories;
        }

        public override int Count => _pageCategories.Count;

        protected override FragmentEntertainment GetFragmentInstance(int position)
        {
            return FragmentEntertainment.NewInstance(_pageCategories[position]);
        }
    }
}
