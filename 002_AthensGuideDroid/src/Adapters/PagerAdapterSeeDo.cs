/*
 * Builds one page for each subcategory and passes a shared sort order to its fragments. A new
 * fragment starts with the last order given, or with the enum's default value before any call.
 * SortingChanged stores the new order and pushes it to each live fragment, while destroyed pages
 * receive it when they are recreated.
 */
using System.Collections.Generic;
using Android.Support.V4.App;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.Fragments;

namespace AthensGuide.Droid.Adapters
{
    public class PagerAdapterSeeDo : PagerAdapterBase<FragmentSeeDo>
    {
        private readonly List<SubCategory> _subCategories;
        private Constants.ListSortOrder _sortingIndex;

        public PagerAdapterSeeDo(FragmentManager fm, List<SubCategory> subCategories) : base(fm)
        {            
            _subCategories = subCategories;
        }

        public override int Count => _subCategories.Count;

	    protected override FragmentSeeDo GetFragmentInstance(int position)
	    {
	        return FragmentSeeDo.NewInstance(_subCategories[position], _sortingIndex);
	    }

	    public void SortingChanged(Constants.ListSortOrder index)
		{
			_sortingIndex = index;
			foreach (var f in ActiveFragments.Values)
				f.ChangeSortItem(index);
		}
    }
}
