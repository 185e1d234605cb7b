/*
 * Adapts a list of Activity records for the shared search-and-location list. The base class
 * orders, filters and counts the items. This subclass supplies the title match, the id sequence
 * used to detect changes, distance sorting and the recommended test. Rows are drawn by the holder
 * type it shares with attractions, which never shows the recommended indicator for activities.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using AthensGuide.Business.Models;
using System.Linq.Expressions;
using AthensGuide.Helpers;
using AthensGuide.Droid.Data;
using static AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Adapters
{
    public class AdapterActivity : AdapterSearchLocationBase<Activity>
    {
        private readonly List<Area> _areas;
        private readonly List<SubCategory> _subcategories;

        public AdapterActivity(Context context, List<Activity> items, List<Area> areas, List<SubCategory> subCategories,
                    List<int> favIds, View noResultsView, bool useCityCenter, ListSortOrder orderingIndex)
            : base(context, items, favIds, noResultsView, useCityCenter, orderingIndex)
        {
            _areas = areas;
            _subcategories = subCategories;
        }

        /// <summary>
        /// Case-insensitive substring match on the title only. The base class never calls this with
        /// null or empty search text.
        /// </summary>
        protected override bool ItemInSearchText(Activity item, string searchText)
        {
            return item.Title.ToLower().Contains(searchText.ToLower());
        }

        protected override IEnumerable<int> SelectItemIds(IEnumerable<Activity> source)
        {
            return source.Select(act => act.ActivityId);
        }

        protected override List<Activity> OrderByDistance(IEnumerable<Activity> items)
        {
            // Sorts ascending by distance from the reference point the base class set, either the
            // city centre or the device location.
            return items.OrderBy(a => a.Latitude.DistanceTo(a.Longitude, Latitude, Longitude)).ToList();
        }

        protected override bool IsItemRecommended(Activity item)
        {
            return item.IsRecommended > 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Activity activity = Items[position];

            AttractionActivityViewHolder holder;

            // A row is inflated only when no recycled view is offered; a recycled view carries its
            // holder in Tag.
            if (convertView == null)
            {
                convertView = AttractionActivityViewHolder.InflateConvertView(LayoutInflater.From(parent.Context));
                holder = new AttractionActivityViewHolder(convertView);
            }
            else
            {
                holder = (AttractionActivityViewHolder)convertView.Tag;
            }

            holder.FillHolder(parent.Context, activity, _subcategories, _areas, FavIds, Latitude, Longitude, DistanceFormat);
            return convertView;
        }
    }
}
