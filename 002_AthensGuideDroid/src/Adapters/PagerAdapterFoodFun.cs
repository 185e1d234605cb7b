/*
 * Builds one page for each food-and-fun category in the given list; the page count follows the
 * list, and each fragment is made from the category at its position.
 */
using System.Collections.Generic;
using Android.Support.V4.App;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Fragments;

namespace AthensGuide.Droid.Adapters
{
    public class PagerAdapterFoodFun : PagerAdapterBase<FragmentFoodFun>
    {
        private readonly List<CategoryFoodFun> _pageCategories;

        public PagerAdapterFoodFun(FragmentManager fm, List<CategoryFoodFun>categories) : base(fm)
        {
            _pageCategories = categories;
        }

        public override int Count => _pageCategories.Count;

	    protected override FragmentFoodFun GetFragmentInstance(int position)
	    {
	        return FragmentFoodFun.NewInstance(_pageCategories[position]);
	    }
	}
}
