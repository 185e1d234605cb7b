/*
 * Binds attractions, and through a shared row holder also activities, into list rows.
 * AdapterAttraction plugs attraction-specific matching, ids, distance sorting and the recommended
 * test into the generic base. Its GetView reuses or creates an AttractionActivityViewHolder and
 * passes it the item, the lookup lists, the favourite ids and the base class's reference
 * coordinates. Both public FillHolder overloads reduce their item to plain fields and hand them to
 * one private FillHolder. That method starts a background image load and sets the title,
 * subcategory, distance, area, recommended and favourite views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using AthensGuide.Business.Models;
using AthensGuide.Droid.AsyncTasks;
using Android.Widget;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using AthensGuide.Data;
using static AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Adapters
{
    public class AdapterAttraction : AdapterSearchLocationBase<Attraction>
    {
        private readonly List<Area> _areas;
        private readonly List<SubCategory> _subcategories;
        /// <summary>
        /// When false, no row shows the recommended indicator, whatever the attraction's own flag
        /// says.
        /// </summary>
        private readonly bool _showRecommended;

        public AdapterAttraction(Context context, List<Attraction> items, List<Area> areas, List<SubCategory> subcategories, List<int> favIds, View noResultsView, bool useCityCenter, ListSortOrder orderingIndex, bool showRecommended)
            : base(context, items, favIds, noResultsView, useCityCenter, orderingIndex)
        {
            _areas = areas;
            _subcategories = subcategories;
            _showRecommended = showRecommended;
        }

        protected override bool ItemInSearchText(Attraction item, string searchText)
        {
            // Case-insensitive title match. Empty search text never reaches here, because the base
            // class shows all items instead.
            return item.Title.ToLower().Contains(searchText.ToLower());
        }

        protected override IEnumerable<int> SelectItemIds(IEnumerable<Attraction> source)
        {
            return source.Select(a => a.AttractionId);
        }

        protected override List<Attraction> OrderByDistance(IEnumerable<Attraction> items)
        {
            return items.OrderBy(a => a.Latitude.DistanceTo(a.Longitude, Latitude, Longitude)).ToList();
        }

        protected override bool IsItemRecommended(Attraction item)
        {
            // Any positive IsRecommended value counts. Zero or a negative value puts the
            // attraction in the later, non-recommended group when ordering by recommendation.
            return item.IsRecommended > 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Attraction attraction = Items[position];

            AttractionActivityViewHolder holder;

            if (convertView == null)
            {
                convertView = AttractionActivityViewHolder.InflateConvertView(LayoutInflater.From(parent.Context));
                holder = new AttractionActivityViewHolder(convertView);
            }
            else
            {
                holder = (AttractionActivityViewHolder)convertView.Tag;
            }

            holder.FillHolder(parent.Context, attraction, _subcategories, _areas, FavIds, Latitude, Longitude, DistanceFormat,
                                _showRecommended);
            return convertView;
        }
    }

    /// <summary>
    /// Caches one list row's child views and the row's pending image load. It extends
    /// Java.Lang.Object so it can be stored in the row view's Tag.
    /// </summary>
    public class AttractionActivityViewHolder : Java.Lang.Object
    {
        readonly ImageView _image;
        readonly TextView _title;
        readonly TextView _category;
        readonly LinearLayout _areaContainer;
        readonly TextView _area;
        readonly View _favouriteImage;
        readonly TextView _distance;
        readonly ImageView _recommendedIndicator;
        

        /// <summary>
        /// The image load started for whatever item the row showed last, kept so it can be
        /// cancelled when the row is rebound.
        /// </summary>
        private AsyncTask _task;

        private static int ListItemLayoutResource = Resource.Layout.ListItem_Attraction_Activity;

        public static View InflateConvertView(LayoutInflater inflater)
        {
            // Inflates with a null root, so the row is not attached to any parent here.
            return inflater.Inflate(ListItemLayoutResource, null);
        }

        public AttractionActivityViewHolder(View convertView)
        {
            _image = convertView.FindViewById<ImageView>(Resource.Id.Attraction_Activity_Photo);
            _title = convertView.FindViewById<TextView>(Resource.Id.Attraction_Activity_Title);
            _category = convertView.FindViewById<TextView>(Resource.Id.Attraction_Activity_Category);
            _areaContainer = convertView.FindViewById<LinearLayout>(Resource.Id.Attraction_Activity_AreaContainer);
            _area = convertView.FindViewById<TextView>(Resource.Id.Attraction_Activity_Area);
            _favouriteImage = convertView.FindViewById(Resource.Id.Attraction_Activity_IsFavorite);
            _distance = convertView.FindViewById<TextView>(Resource.Id.Attraction_Activity_Distance);
            _recommendedIndicator = convertView.FindViewById<ImageView>(Resource.Id.Attraction_Activity_RecommendedIndicator);

            // Storing the holder in Tag is what lets both adapters' GetView methods recover it
            // from a recycled row without searching the views again.
            convertView.Tag = this;
        }

        public void FillHolder(Android.Content.Context context, Attraction attraction, List<SubCategory> subcategories,
            List<Area> areas, HashSet<int> favIds, string latitude, string longitude, string distanceFormat, bool showRecommended)
        {
            // The indicator shows only when the adapter allows it and the attraction is
            // recommended. For example, showRecommended true with IsRecommended 0 still hides it.
            FillHolder(context, attraction.AttractionId, attraction.MainPhotoId, attraction.Title, attraction.SubCategoryId, attraction.Latitude,
                    attraction.Longitude, attraction.AreaId, attraction.MainAreaId, subcategories, areas, favIds, latitude, longitude, distanceFormat, showRecommended && attraction.IsRecommended > 0);
        }

        public void FillHolder(Android.Content.Context context, Activity activity, List<SubCategory> subcategories,
            List<Area> areas, HashSet<int> favIds, string latitude, string longitude, string distanceFormat)
        {
            // Activities always pass false, so their rows never show the recommended indicator.
            FillHolder(context, activity.ActivityId, activity.MainPhotoId, activity.Title, activity.SubCategoryId, activity.Latitude, activity.Longitude, activity.AreaId, activity.MainAreaId, subcategories, areas, favIds, latitude, longitude, distanceFormat, false);
        }

        private void FillHolder(Android.Content.Context context, int itemId, int mainPhotoId, string title, int subCategoryId, string itemlat, string itemLong, int areaId, int mainAreaId, List<SubCategory> subcategories,
            List<Area> areas, HashSet<int> favIds, string latitude, string longitude, string distanceFormat, bool isRecommended)
        {

            Helpers.ClearImageviewBitmap(_image);

            // A recycled row may still have a load running for its previous item. Cancelling it
            // before starting the new one leaves only the latest load tied to this row.
            if (_task != null)
            {
                _task.Cancel(true);
            }

            _task = new LoadImageTask(_image, mainPhotoId);
            // Runs on the thread pool executor, so several rows can load images at the same time
            // rather than one after another.
            _task.ExecuteOnExecutor(AsyncTask.ThreadPoolExecutor);
            _title.Text = title;

            // Looks up the subcategory by id. An unknown id hides the category label rather than
            // leaving the previous row's text visible.
            SubCategory subcategory = subcategories.FirstOrDefault(sc => sc.SubCategoryId == subCategoryId);

            if (subcategory == null)
            {
                _category.Visibility = ViewStates.Gone;
            }
            else
            {
                _category.Visibility = ViewStates.Visible;
                _category.Text = subcategory.Name;
            }

            var distance = latitude.DistanceTo(longitude, itemlat, itemLong);
            // double.MaxValue is treated as no usable distance and hides the label. Any other
            // value is rounded to one decimal and placed into distanceFormat; for example, 1.26
            // becomes "1.3".
            if (distance < double.MaxValue)
            {
                _distance.Visibility = ViewStates.Visible;
                _distance.Text = string.Format(distanceFormat, distance.ToString("0.0"));
            }
            else
            {
                _distance.Visibility = ViewStates.Gone;
            }

            _recommendedIndicator.Visibility = isRecommended ? ViewStates.Visible : ViewStates.Gone;

            var areaText = Data.UiMethods.GetAreaText(areas, areaId, mainAreaId);
            // A null or empty area text hides the whole area container, not just the text.
            _areaContainer.Visibility = string.IsNullOrEmpty(areaText) ? ViewStates.Gone : ViewStates.Visible;
            _area.Text = areaText;

            // A null favourite set hides the marker, and so does an id that is not in the set.
            _favouriteImage.Visibility = favIds != null && favIds.Contains(itemId) ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
