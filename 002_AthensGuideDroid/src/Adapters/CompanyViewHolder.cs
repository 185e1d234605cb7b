/*
 * Caches the child views of one company list row and fills them for a given company. A row is
 * created through InflateConvertView followed by the constructor, which attaches the holder to the
 * view's Tag so the row can be reused. FillHolder restarts the photo load for the new company. It
 * then shows or hides the category, area, distance, price and favourite parts depending on whether
 * each value is available.
 */
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Helpers;
using AthensGuide.Business.Models;
using AthensGuide.Droid.AsyncTasks;
using AthensGuide.Droid.Data;

namespace AthensGuide.Droid.Adapters
{
	public class CompanyViewHolder : Java.Lang.Object
	{
		private static int ListItemLayoutResource = Resource.Layout.item_company;
		private readonly ImageView _image;
		private readonly ImageView _favouriteImage;
		private readonly TextView _title;
		private readonly TextView _category;
		private readonly LinearLayout _areaContainer;
		private readonly TextView _area;
		private readonly TextView _distance;
		private readonly TextView _price;
		private readonly ImageView _recommendedIndicator;

		/// <summary>
		/// The photo load running for this row, kept so it can be cancelled when the row is bound
		/// to another company.
		/// </summary>
		private AsyncTask _task;

		public static View InflateConvertView (LayoutInflater inflater)
		{
			return inflater.Inflate (ListItemLayoutResource, null);
		}

		public CompanyViewHolder (View convertView)
		{
			_image = convertView.FindViewById<ImageView> (Resource.Id.image);
			_favouriteImage = convertView.FindViewById<ImageView> (Resource.Id.favIcon);
			_title = convertView.FindViewById<TextView> (Resource.Id.header);
			_category = convertView.FindViewById<TextView> (Resource.Id.subHeader);
			_areaContainer = convertView.FindViewById<LinearLayout> (Resource.Id.labelArea);
			_area = convertView.FindViewById<TextView> (Resource.Id.tvArea);
			_distance = convertView.FindViewById<TextView> (Resource.Id.tvDistance);
			_price = convertView.FindViewById<TextView> (Resource.Id.tvPrice);
			_recommendedIndicator = convertView.FindViewById<ImageView> (Resource.Id.recommendedIndicator);

			convertView.Tag = this;
		}

		public void FillHolder (
			Android.Content.Context context,
			Company item,
			List<CategoryFoodFun> categories, 
			List<Area> areas, 
			string latitude,
			string longitude,
			string distanceFormat,
			string priceFormat, 
			HashSet<int> favIds)
		{
			// Clearing the image stops a recycled row from showing the previous company's photo
			// while the new one loads. Cancelling the old task stops a slower earlier load from
			// being delivered to this row.
			Helpers.ClearImageviewBitmap (_image);

			if (_task != null) 
			{
				_task.Cancel (true);
			}

			_task = new LoadImageTask (_image, item.MainPhotoId);
			// The thread-pool executor lets several rows load their photos in parallel rather than
			// one after another.
			_task.ExecuteOnExecutor (AsyncTask.ThreadPoolExecutor);

			_title.SetText (item.Title, TextView.BufferType.Spannable);

			// The category is matched on the company's subcategory ID, and a missing match hides
			// the category label.
			CategoryFoodFun category = categories.FirstOrDefault (c => c.CategoryId == item.SubCategoryId);

			if (category == null)
				_category.Visibility = ViewStates.Gone;
			else 
			{
				_category.Text = category.Name;
				_category.Visibility = ViewStates.Visible;
			}

			string areaText = UiMethods.GetAreaText (areas, item.AreaId, item.MainAreaId);

			if (string.IsNullOrEmpty (areaText)) 
				_areaContainer.Visibility = ViewStates.Gone;
			else 
			{
				_areaContainer.Visibility = ViewStates.Visible;
				_area.Text = areaText;
			}

			double distance = HelperFunctions.DistanceTo (latitude, longitude, item.Latitude, item.Longitude);

			// A distance of double.MaxValue is treated as unknown and hides the label. Otherwise
			// one decimal place is shown, so 2.345 becomes "2.3" inside distanceFormat.
			if (distance < double.MaxValue) 
			{
				_distance.Visibility = ViewStates.Visible;
				_distance.Text = string.Format (distanceFormat, distance.ToString ("0.0"));
			} 
			else
				_distance.Visibility = ViewStates.Gone;

			// A price of zero or less hides the price label.
			if (item.Price > 0.0f) 
			{
				_price.Visibility = ViewStates.Visible;
				_price.Text = string.Format (priceFormat, item.Price);
			} 
			else
				_price.Visibility = ViewStates.Gone;

			// A null favourites set hides the icon, just as an absent ID does.
			_favouriteImage.Visibility = favIds != null && favIds.Contains (item.CompanyId) ? ViewStates.Visible : ViewStates.Gone;
		}
	}
}
