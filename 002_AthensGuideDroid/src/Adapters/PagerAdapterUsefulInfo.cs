/*
 * Builds one useful-information page for each category in the given list; the page count follows
 * the list, and each fragment is made from the category at its position.
 */
using System.Collections.Generic;
using Android.Support.V4.App;
using AthensGuide.Droid.Fragments;
using AthensGuide.Helpers;

namespace AthensGuide.Droid.Adapters
{
    public class PagerAdapterUsefulInfo : PagerAdapterBase<FragmentUsefulInfo>
    {
        private readonly List<GeneralCategory> _pageCategories;

        public PagerAdapterUsefulInfo(FragmentManager fm, List<GeneralCategory> categories) : base(fm)
        {
            _pageCategories = categories;
        }

        public override int Count => _pageCategories.Count;

        protected override FragmentUsefulInfo GetFragmentInstance(int position)
        {
            return FragmentUsefulInfo.NewInstance(_pageCategories[position]);
        }
    }
}
