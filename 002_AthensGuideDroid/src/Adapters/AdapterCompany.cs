/*
 * Adapts a list of companies for a searchable, location-aware list. It supplies the inherited
 * adapter with the company-specific parts: title matching for search, the ID used for favourites,
 * ordering by distance and the recommended flag. Drawing each row is handed to CompanyViewHolder.
 * On every call the holder receives the shared area and category lists, the inherited position,
 * the format strings and the favourite IDs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using AthensGuide.Helpers;
using AthensGuide.Business.Models;
using AthensGuide.Droid.AsyncTasks;
using AthensGuide.Droid.Data;

namespace AthensGuide.Droid.Adapters
{
	public class AdapterCompany : AdapterSearchLocationBase<Company>
	{
		private readonly List<Area> _areas;
		private readonly List<CategoryFoodFun> _categories;
		private readonly string _priceFormat;

		public AdapterCompany (
			Context context,
			List<Company> companies,
			List<Area> areas,
			List<CategoryFoodFun> categories,
			List<int> favIds,
			View noResultsView,
			bool useCityCenter,
			Data.Constants.ListSortOrder orderingIndex = Data.Constants.ListSortOrder.Distance) :
		base (context, companies, favIds, noResultsView, useCityCenter, orderingIndex)
		{
			_areas = areas;
			_categories = categories;
			// The price format is read once here, so each row binding reuses it instead of looking
			// up the resource again.
			_priceFormat = context.GetString (Resource.String.card_price_format);
		}

		protected override bool ItemInSearchText (Company item, string searchText)
		{
			// Matching ignores case and looks only at the title, so a search for "bar" matches
			// "Seaside Bar".
			return item.Title.ToLower ().Contains (searchText.ToLower ());
		}

		protected override IEnumerable<int> SelectItemIds (IEnumerable<Company> source)
		{
			return source.Select (c => c.CompanyId);
		}

		protected override List<Company> OrderByDistance (IEnumerable<Company> items)
		{
			// Latitude and Longitude are the inherited reference position, so the nearest
			// companies come first.
			return items.OrderBy (a => HelperFunctions.DistanceTo (a.Latitude, a.Longitude, Latitude, Longitude)).ToList ();
		}

		protected override bool IsItemRecommended (Company item)
		{
			return item.IsRecommended > 0;
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			var item = Items [position];
			CompanyViewHolder holder; 

			// A null convertView means there is no row to recycle. The holder's constructor stores
			// itself in the view's Tag, which is why a recycled view can be cast back in the else
			// branch.
			if (convertView == null)
			{
				convertView = CompanyViewHolder.InflateConvertView (LayoutInflater.From (parent.Context));
				holder = new CompanyViewHolder (convertView);
			}
			else 
				holder = (CompanyViewHolder)convertView.Tag;

			holder.FillHolder (parent.Context, 
				item, 
				_categories, 
				_areas, 
				Latitude, 
				Longitude, 
				DistanceFormat, 
				_priceFormat, 
				FavIds);

			return convertView;
		}
	}
}
