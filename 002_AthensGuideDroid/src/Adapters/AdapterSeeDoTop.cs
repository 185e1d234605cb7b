/*
 * Adapts attractions for a list that shows a large picture and a title per row. It reuses the base
 * class's filtering and favourites but not its sorting. Distance ordering returns items unchanged
 * and no item is recommended, so every ordering keeps the order the items were given in. Each bind
 * reads the attraction's main photo from the database, decodes it into the row image and shows the
 * favourite marker for ids in FavIds.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using AthensGuide.Business.Models;
using AthensGuide.Helpers;
using System;
using Android.Util;
using AthensGuide.Droid.Data;
using AthensGuide.Data;
using Android.Widget;
using static AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Adapters
{
    public class AdapterSeeDoTop : AdapterSearchLocationBase<Attraction>
    {
        readonly float _screenWidth;

        public AdapterSeeDoTop(Context context, List<Attraction> items, List<int> favIds, View noResultsView, bool useCityCenter, float screenWidth, ListSortOrder orderingIndex)
            : base(context, items, favIds, noResultsView, useCityCenter, orderingIndex)
        {
            _screenWidth = screenWidth;
        }

        protected override bool ItemInSearchText(Attraction item, string searchText)
        {
            return item.Title.ToLower().Contains(searchText.ToLower());
        }

        protected override IEnumerable<int> SelectItemIds(IEnumerable<Attraction> source)
        {
            return source.Select(a => a.AttractionId);
        }

        //since we come and select from a map view point there is no need to order by distance anything
        protected override List<Attraction> OrderByDistance(IEnumerable<Attraction> items)
        {
            return items.ToList();
        }

        protected override bool IsItemRecommended(Attraction item)
        {
            // Because every item returns false, ordering by recommendation puts all items in the
            // second group and keeps their given order.
            return false;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Reads from the shown, filtered list through the base indexer.
            Attraction attraction = this[position];

            ViewHolder holder;

            if (convertView == null)
            {
                holder = new ViewHolder { };
                convertView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ListItem_SeeDo_Top, null);

                // The image height is set only here at inflation, to two thirds of the screen
                // width; for example, 1080 px wide gives 720 px. Recycled rows keep that height.
                holder.Image = convertView.FindViewById<ImageView>(Resource.Id.SeeDoTopItem_Image);
                holder.Description = convertView.FindViewById<TextView>(Resource.Id.SeeDoTopItem_Description);
                holder.FavImage = convertView.FindViewById(Resource.Id.Attraction_Activity_IsFavorite);

                //image ratio 3 to 2
                holder.Image.LayoutParameters.Height = (int)(_screenWidth * 0.6666667f);

                convertView.Tag = holder;
            }
            else
            {
                holder = (ViewHolder)convertView.Tag;
            }

            try
            {
                Helpers.ClearImageviewBitmap(holder.Image);

                Photo photo = null;
                // A database connection is opened for each bind and disposed before the bitmap is
                // decoded.
                using (Database database = SqlConnection.GetDatabase())
                {
                    photo = database.GetPhoto(attraction.MainPhotoId);
                }

                using (var bitmap = Helpers.GetBitmapFromPhoto(parent.Context.Resources, photo, 0, 0, false, Resource.Drawable.general_image))
                {
                    holder.Image.SetImageBitmap(bitmap);
                }

                holder.Description.SetText(attraction.Title, TextView.BufferType.Spannable);

                // A set membership test on the attraction id. FavIds is never null after
                // construction, because both the constructor and SetFavorites always assign a set.
                holder.FavImage.Visibility = FavIds.Contains(attraction.AttractionId) ? ViewStates.Visible : ViewStates.Gone;

            }
            catch (Exception exc)
            {
                // Any failure while binding is logged by its message, and the row is returned as
                // far as it was filled.
                Log.Error("AdapterSeeDoList", exc.Message);
            }
            return convertView;
        }

        private class ViewHolder : Java.Lang.Object
        {
            public ImageView Image;
            public TextView Description;
            public View FavImage;
        }
    }
}
