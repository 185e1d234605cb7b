/*
 * Operations each pager page provides: search filtering, favourite and data refreshes, title
 * change, map display and reporting its filters.
 */
using AthensGuide.Business.Models;

namespace AthensGuide.Droid.Fragments
{
    public interface IPageFragment
    {
        void FilterItems(string searchText);
        void UpdateFavIds();
        void UpdateListData();
        void ChangeTitle();
        void ShowMap();
        Filter GetUsedFilters();
    }
}
