/*
 * Builds one favorites page for each point type in the given list; the page count follows the
 * list, and each fragment is created for the type at its position.
 */
using System.Collections.Generic;
using Android.Support.V4.App;
using AthensGuide.Droid.Fragments;
using AthensGuide.Helpers;

namespace AthensGuide.Droid.Adapters
{
    class PagerAdapterFavorites : PagerAdapterBase<FragmentFavorite>
    {
        private readonly List<Constants.PointType> _fragmentTypes;

	    public PagerAdapterFavorites(FragmentManager fm, List<Constants.PointType> fragmentTypes) : base(fm)
        {
            _fragmentTypes = fragmentTypes;
        }

        public override int Count => _fragmentTypes.Count;

        protected override FragmentFavorite GetFragmentInstance(int position)
        {
            return FragmentFavorite.NewInstance(_fragmentTypes[position]);
        }
    }
}
