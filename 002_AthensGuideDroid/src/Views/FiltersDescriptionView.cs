/*
 * Shows a bar that summarises the active list filters for one point type, next to a sort control
 * that is either a fixed text label or a two-row spinner. Every constructor runs Initialize, which
 * inflates the layout. Callers then use Setup to choose spinner mode and SetColors to set the
 * backgrounds, and both must come before the first UpdateDescription, which is called on each
 * refresh. UpdateDescription passes the filter to a builder for the point type; each builder joins
 * its parts with ", ", and the description is hidden when the result is empty. Spinner picks are
 * checked against _selectedSort and passed on through SortItemChanged as a ListSortOrder, and the
 * nested adapter supplies the two spinner rows.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using Constants = AthensGuide.Droid.Data.Constants;
using Filter = AthensGuide.Business.Models.Filter;
using PointType = AthensGuide.Helpers.Constants.PointType;

namespace AthensGuide.Droid.Views
{
    public class FiltersDescriptionView : LinearLayout
    {
        #region Members

        /// <summary>
        /// Holds the "filters" line; it is collapsed whenever the chosen builder returns null or an
        /// empty string.
        /// </summary>
        private TextView _descriptionTv;
        /// <summary>
        /// Set only by Setup(true); decides whether UpdateDescription drives the spinner or the
        /// fixed sort text.
        /// </summary>
        private bool _useSpinner;
        /// <summary>
        /// Assigned only in Setup(true), so in text mode it stays null and the spinner branches are
        /// never taken.
        /// </summary>
        private Spinner _sortSpinner;
        private TextView _sortText;
        /// <summary>
        /// Last spinner position reported. It starts at 0, so when the spinner first selects
        /// position 0 no event is raised; later updates reapply it to the spinner.
        /// </summary>
        private int _selectedSort;
        /// <summary>
        /// Stored by SetColors and handed to the spinner adapter when that adapter is created. The
        /// adapter keeps its own readonly copy, so a SetColors call made after the first
        /// spinner-mode UpdateDescription does not recolor the rows.
        /// </summary>
        private Color _sortColor;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor used when the runtime wraps an existing Java instance; like every other
        /// constructor it calls Initialize so the child views are found.
        /// </summary>
        protected FiltersDescriptionView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Initialize();
        }

        public FiltersDescriptionView(Context context) : base(context)
        {
            Initialize();
        }

        public FiltersDescriptionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public FiltersDescriptionView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public FiltersDescriptionView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised only when the spinner selects a position that differs from the stored one,
        /// passing that position cast to ListSortOrder.
        /// </summary>
        public event SortItemChangedDelegate SortItemChanged;
        public delegate void SortItemChangedDelegate(Constants.ListSortOrder index);

        #endregion

        #region Setup

        /// <summary>
        /// Switches to spinner mode: hides the sort text, shows the spinner and subscribes to its
        /// selection. Passing false changes nothing and leaves the text label in place. Each call
        /// with true adds one more handler, so call it once.
        /// </summary>
        public void Setup(bool useSpinner)
        {
            if (useSpinner)
            {
                _useSpinner = true;
                _sortText.Visibility = ViewStates.Gone;
                _sortSpinner = FindViewById<Spinner>(Resource.Id.FiltersDescriptionSortSpin);
                _sortSpinner.Visibility = ViewStates.Visible;
                _sortSpinner.ItemSelected += SortItemSelected;
            }
        }

        /// <summary>
        /// Colors the whole sort area and the description background at once, and keeps the sort
        /// color for the spinner adapter that is built later.
        /// </summary>
        public void SetColors(Color sortColor, Color descriptionColor)
        {
            FindViewById(Resource.Id.FiltersDescriptionSortLayout).SetBackgroundColor(sortColor);
            _sortColor = sortColor;
            _descriptionTv.SetBackgroundColor(descriptionColor);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Refreshes the sort control for the current location mode, then rebuilds the filter
        /// summary for pointType.
        /// </summary>
        public void UpdateDescription(Filter filters, bool usingCityCenter, PointType pointType)
        {
            if (_useSpinner)
            {
                // The adapter is built on the first update only. Later updates just swap its
                // distance label through SetLocation, which redraws the rows only when the mode
                // has changed.
                if (_sortSpinner.Adapter == null)
                {
                    _sortSpinner.Adapter = new SortingSpinnerAdapter(Context, usingCityCenter, _sortColor);
                }
                else
                {
                    ((SortingSpinnerAdapter) _sortSpinner.Adapter).SetLocation(usingCityCenter, Context);
                    // Reapplies the last position recorded by SortItemSelected after the adapter
                    // has been updated.
                    _sortSpinner.SetSelection(_selectedSort);
                }
            }
            else
            {
                // Text mode shows only the label for the distance basis, with no "recommended"
                // option.
                _sortText.Text = Context.GetString(usingCityCenter ? Resource.String.sort_by_citycenter : Resource.String.sort_by_selecedareas);
            }

            string desc = null;
            // Each case hands the filter to the builder for that point type; the UsefulInfo pair
            // and the company/activity entertainment pair share a builder that takes a flag.
            // ToursExcursions, EssentialServices and any unlisted type leave desc null, which
            // hides the description.
            switch (pointType)
            {
                case PointType.Hotel:
                    desc = GetHotelFilterDesc(filters);
                    break;
                case PointType.Shopping:
                    desc = GetShoppingFilterDesc(filters);
                    break;
                case PointType.FoodFun:
                    desc = GetFoodFunDesc(filters);
                    break;
                case PointType.SeeDoAttraction:
                    desc = GetSeeDoAttractionFilterDesc(filters);
                    break;
                case PointType.SeeDoActivity:
                    desc = GetSeeDoActivityFilterDesc(filters);
                    break;
                case PointType.UsefulInfoAttraction:
                    desc = GetUsefulInfoFilterDesc(filters, true);
                    break;
                case PointType.UsefulInfoCompany:
                    desc = GetUsefulInfoFilterDesc(filters, false);
                    break;
                case PointType.EntertainmentCompany:
                    desc = GetEntertainmentFilterDesc(filters, false);
                    break;
                case PointType.EntertainmentActivity:
                    desc = GetEntertainmentFilterDesc(filters, true);
                    break;
                case PointType.EntertainmentEvent:
                    desc = GetEntertainmentEventFilterDesc(filters);
                    break;
                case PointType.ToursExcursions:
                    break;
                case PointType.EssentialServices:
                    break;
            }

            // An empty result means there is nothing to show, so the view is collapsed instead of
            // showing a bare label.
            if (string.IsNullOrEmpty(desc))
            {
                _descriptionTv.Visibility = ViewStates.Gone;
            }
            else
            {
                _descriptionTv.Visibility = ViewStates.Visible;
                // Example: a desc of "500m" is shown as the localized filters label, then ": ",
                // then "500m".
                _descriptionTv.Text = $"{Context.GetString(Resource.String.filters)}: {desc}";
            }
        }

        #endregion

        #region HelperMethods

        /// <summary>
        /// Inflates the layout into this view itself, so FindViewById on this view reaches the
        /// children. It runs from every constructor, before any other method can be called.
        /// </summary>
        private void Initialize()
        {
            Inflate(Context, Resource.Layout.FiltersDescLayout, this);
            _descriptionTv = FindViewById<TextView>(Resource.Id.FiltersDescriptionDescTv);
            _sortText = FindViewById<TextView>(Resource.Id.FiltersDescriptionSortTv);
        }

        /// <summary>
        /// A position equal to the stored one is ignored, so choosing the same row again, or the
        /// SetSelection call in UpdateDescription, does not raise SortItemChanged. Position 0 casts
        /// to the enum value 0 and position 1 to 1, matching the adapter's two rows.
        /// </summary>
        private void SortItemSelected(object sender, AdapterView.ItemSelectedEventArgs itemSelectedEventArgs)
        {
            var index = itemSelectedEventArgs.Position;
            if (_selectedSort == index)
            {
                return;
            }
            _selectedSort = index;
            SortItemChanged?.Invoke((Constants.ListSortOrder) index);
        }

        /// <summary>
        /// Builds the shopping summary in the order distance, areas, subcategories, skipping any
        /// part that is unset. It returns an empty string when filters is null or IsShoppingSet is
        /// 0. A ", " is added only when something is already written. Example: a distance of 500
        /// and an areas string that CommaSepStringToList splits into 2 entries give "500m, 2 "
        /// followed by the plural areas string.
        /// </summary>
        private string GetShoppingFilterDesc(Filter filters)
        {
            if (filters == null || filters.IsShoppingSet == 0)
            {
                return string.Empty;
            }

            var desc = string.Empty;
            if (filters.ShoppingDistance > 0)
            {
                desc += $"{filters.ShoppingDistance}m";
            }

            if (!string.IsNullOrEmpty(filters.ShoppingAreas))
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }

                var areaList = filters.ShoppingAreas.CommaSepStringToList();
                // The singular resource is used only for exactly one entry; any other count takes
                // the plural.
                var areaStrId = areaList.Count == 1 ? Resource.String.area : Resource.String.areas;
                desc += $"{areaList.Count} {Context.GetString(areaStrId)}";
            }

            if (!string.IsNullOrEmpty(filters.ShoppingSubCategories))
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }

                var subCatList = filters.ShoppingSubCategories.CommaSepStringToList();
                var subCatStrId = subCatList.Count == 1 ? Resource.String.subcategory : Resource.String.subcategories;
                desc += $"{subCatList.Count} {Context.GetString(subCatStrId)}";
            }

            return desc;
        }

        /// <summary>
        /// After distance and areas, the hotel summary adds each category as its own "N*" entry,
        /// then the rating, the price range, and one label for each amenity value above zero.
        /// Example: categories that split into "4" and "5", with a rating of 8, give "4*, 5*, "
        /// followed by the rating label and " : 8".
        /// </summary>
        private string GetHotelFilterDesc(Filter filters)
        {
            if (filters == null || filters.IsHotelSet == 0)
            {
                return string.Empty;
            }

            var desc = string.Empty;
            if (filters.HotelDistance > 0)
            {
                desc += $"{filters.HotelDistance}m";
            }

            if (!string.IsNullOrEmpty(filters.HotelAreas))
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }

                var areaList = filters.HotelAreas.CommaSepStringToList();
                var areaStrId = areaList.Count == 1 ? Resource.String.area : Resource.String.areas;
                desc += $"{areaList.Count} {Context.GetString(areaStrId)}";
            }

            if (!string.IsNullOrEmpty(filters.HotelCategories))
            {
                var categoryList = filters.HotelCategories.CommaSepStringToList();
                foreach (var category in categoryList)
                {
                    if (!string.IsNullOrEmpty(desc))
                    {
                        desc += ", ";
                    }
                    desc += $"{category}*";
                }
            }

            if (filters.HotelRating > 0)
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }
                desc += $"{Context.GetString(Resource.String.rating)} : {filters.HotelRating}";
            }

            if (filters.HotelMinPrice > 0)
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }
                // Shown only when the minimum price is above zero; the maximum is printed as
                // stored, even if it is 0.
                desc += $"{Context.GetString(Resource.String.prices)} {filters.HotelMinPrice} - {filters.HotelMaxPrice} €";
            }

            if (filters.HotelAmea > 0)
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }
                desc += Context.GetString(Resource.String.amea);
            }

            if (filters.HotelPetFriendly > 0)
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }
                desc += Context.GetString(Resource.String.pet_friendly);
            }

            if (filters.HotelConferenceRoom > 0)
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }
                desc += Context.GetString(Resource.String.conference_rooms);
            }

            if (filters.HotelWifi > 0)
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }
                desc += Context.GetString(Resource.String.internet);
            }

            return desc;
        }

        /// <summary>
        /// Food and fun summary: distance, areas, a subcategory count, and a price range that
        /// appears only when the minimum price is above zero.
        /// </summary>
        private string GetFoodFunDesc(Filter filters)
        {
            if (filters == null || filters.IsFoodFunSet == 0)
            {
                return string.Empty;
            }

            var desc = string.Empty;
            if (filters.FoodFunDistance > 0)
            {
                desc += $"{filters.FoodFunDistance}m";
            }

            if (!string.IsNullOrEmpty(filters.FoodFunAreas))
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }

                var areaList = filters.FoodFunAreas.CommaSepStringToList();
                var areaStrId = areaList.Count == 1 ? Resource.String.area : Resource.String.areas;
                desc += $"{areaList.Count} {Context.GetString(areaStrId)}";
            }

            if (!string.IsNullOrEmpty(filters.FoodFunSubCategories))
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }

                var subCatList = filters.FoodFunSubCategories.CommaSepStringToList();
                var subCatStrId = subCatList.Count == 1 ? Resource.String.subcategory : Resource.String.subcategories;
                desc += $"{subCatList.Count} {Context.GetString(subCatStrId)}";
            }

            if (filters.FoodFunMinPrice > 0)
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }
                desc += $"{Context.GetString(Resource.String.prices)} {filters.FoodFunMinPrice} - {filters.FoodFunMaxPrice} €";
            }

            return desc;
        }

        /// <summary>
        /// The attraction summary uses only the shared SeeDo distance and areas.
        /// </summary>
        private string GetSeeDoAttractionFilterDesc(Filter filters)
        {
            if (filters == null || filters.IsSeeDoSet == 0)
            {
                return string.Empty;
            }

            var desc = string.Empty;
            if (filters.SeeDoDistance > 0)
            {
                desc += $"{filters.SeeDoDistance}m";
            }

            if (!string.IsNullOrEmpty(filters.SeeDoAreas))
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }

                var areaList = filters.SeeDoAreas.CommaSepStringToList();
                var areaStrId = areaList.Count == 1 ? Resource.String.area : Resource.String.areas;
                desc += $"{areaList.Count} {Context.GetString(areaStrId)}";
            }

            return desc;
        }

        /// <summary>
        /// Shares the SeeDo flag, distance and areas with the attraction builder and adds a count
        /// of activity categories.
        /// </summary>
        private string GetSeeDoActivityFilterDesc(Filter filters)
        {
            if (filters == null || filters.IsSeeDoSet == 0)
            {
                return string.Empty;
            }

            var desc = string.Empty;
            if (filters.SeeDoDistance > 0)
            {
                desc += $"{filters.SeeDoDistance}m";
            }

            if (!string.IsNullOrEmpty(filters.SeeDoAreas))
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }

                var areaList = filters.SeeDoAreas.CommaSepStringToList();
                var areaStrId = areaList.Count == 1 ? Resource.String.area : Resource.String.areas;
                desc += $"{areaList.Count} {Context.GetString(areaStrId)}";
            }

            if (!string.IsNullOrEmpty(filters.SeeDoActivityCategories))
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }

                var activityList = filters.SeeDoActivityCategories.CommaSepStringToList();
                var activityStrId = activityList.Count == 1 ? Resource.String.subcategory : Resource.String.subcategories;
                desc += $"{activityList.Count} {Context.GetString(activityStrId)}";
            }

            return desc;
        }

        /// <summary>
        /// The flag picks which category string is counted: attraction categories when true,
        /// company categories when false. Distance and areas are shared by both.
        /// </summary>
        private string GetUsefulInfoFilterDesc(Filter filters, bool isUsefulAttraction)
        {
            if (filters == null || filters.IsUsefulInfoSet == 0)
            {
                return string.Empty;
            }

            var desc = string.Empty;
            if (filters.UsefulInfoDistance > 0)
            {
                desc += $"{filters.UsefulInfoDistance}m";
            }

            if (!string.IsNullOrEmpty(filters.UsefulInfoAreas))
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }

                var areaList = filters.UsefulInfoAreas.CommaSepStringToList();
                var areaStrId = areaList.Count == 1 ? Resource.String.area : Resource.String.areas;
                desc += $"{areaList.Count} {Context.GetString(areaStrId)}";
            }

            if ((isUsefulAttraction && !string.IsNullOrEmpty(filters.UsefulInfoAttractionCategories)) ||
                (!isUsefulAttraction && !string.IsNullOrEmpty(filters.UsefulInfoCompanyCategories)))
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }

                var categories = isUsefulAttraction ? filters.UsefulInfoAttractionCategories : filters.UsefulInfoCompanyCategories;
                var categoriesList = categories.CommaSepStringToList();
                var categoriesStrId = categoriesList.Count == 1 ? Resource.String.subcategory : Resource.String.subcategories;
                desc += $"{categoriesList.Count} {Context.GetString(categoriesStrId)}";
            }

            return desc;
        }

        /// <summary>
        /// With forActivities true only distance and areas are shown; company categories are
        /// counted only for the company list.
        /// </summary>
        private string GetEntertainmentFilterDesc(Filter filters, bool forActivities)
        {
            if (filters == null || filters.IsEntertainmentSet == 0)
            {
                return string.Empty;
            }

            var desc = string.Empty;
            if (filters.EntertainmentDistance > 0)
            {
                desc += $"{filters.EntertainmentDistance}m";
            }

            if (!string.IsNullOrEmpty(filters.EntertainmentAreas))
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }

                var areaList = filters.EntertainmentAreas.CommaSepStringToList();
                var areaStrId = areaList.Count == 1 ? Resource.String.area : Resource.String.areas;
                desc += $"{areaList.Count} {Context.GetString(areaStrId)}";
            }

            if (!forActivities && !string.IsNullOrEmpty(filters.EntertainmentCompanyCats))
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }

                var companyCatList = filters.EntertainmentCompanyCats.CommaSepStringToList();
                var companyCatStrId = companyCatList.Count == 1 ? Resource.String.subcategory : Resource.String.subcategories;
                desc += $"{companyCatList.Count} {Context.GetString(companyCatStrId)}";
            }

            return desc;
        }

        /// <summary>
        /// Shares the entertainment flag, distance and areas and adds a count of event categories.
        /// </summary>
        private string GetEntertainmentEventFilterDesc(Filter filters)
        {
            if (filters == null || filters.IsEntertainmentSet == 0)
            {
                return string.Empty;
            }

            var desc = string.Empty;
            if (filters.EntertainmentDistance > 0)
            {
                desc += $"{filters.EntertainmentDistance}m";
            }

            if (!string.IsNullOrEmpty(filters.EntertainmentAreas))
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }

                var areaList = filters.EntertainmentAreas.CommaSepStringToList();
                var areaStrId = areaList.Count == 1 ? Resource.String.area : Resource.String.areas;
                desc += $"{areaList.Count} {Context.GetString(areaStrId)}";
            }

            if (!string.IsNullOrEmpty(filters.EntertainmentEventCats))
            {
                if (!string.IsNullOrEmpty(desc))
                {
                    desc += ", ";
                }

                var eventCatList = filters.EntertainmentEventCats.CommaSepStringToList();
                var eventCatStrId = eventCatList.Count == 1 ? Resource.String.subcategory : Resource.String.subcategories;
                desc += $"{eventCatList.Count} {Context.GetString(eventCatStrId)}";
            }

            return desc;
        }

        #endregion

        #region Inner Classes

        /// <summary>
        /// Spinner adapter with a fixed two rows: row 0 shows the recommended string joined to the
        /// current distance label, and row 1 shows the distance label alone. GetItem returns no
        /// object; each row is built straight from the labels.
        /// </summary>
        public class SortingSpinnerAdapter : BaseAdapter
        {
            #region Members

			private readonly Color _backgroundColor;
            private readonly string _recommendedStr;
			private string _distanceLabel;
            private bool _usingCityCenter;

			/// <summary>
			/// Rebuilt on every read, so it follows _distanceLabel after SetLocation changes it.
			/// </summary>
			private string _recommendedLabel
			{
				get { return $"{_recommendedStr}, {_distanceLabel}"; }
			}

            #endregion

            #region Constructor

            public SortingSpinnerAdapter(Context context, bool useCityCenter, Color backgroundColor)
            {
                _recommendedStr = context.GetString(Resource.String.recommended);
                _usingCityCenter = useCityCenter;
                _distanceLabel = context.GetString(useCityCenter ? Resource.String.sort_by_citycenter : Resource.String.sort_by_selecedareas);
                _backgroundColor = backgroundColor;
            }

            #endregion

            #region Public Methods

            /// <summary>
            /// Returns early when the mode is unchanged. Otherwise it reloads the distance label
            /// and calls NotifyDataSetChanged so the spinner redraws both rows.
            /// </summary>
            public void SetLocation(bool useCityCenter, Context context)
            {
                if (useCityCenter == _usingCityCenter)
                {
                    return;
                }

                _usingCityCenter = useCityCenter;
                _distanceLabel = context.GetString(useCityCenter ? Resource.String.sort_by_citycenter : Resource.String.sort_by_selecedareas);
                NotifyDataSetChanged();
            }

			#endregion

            #region Base Spinner Adapter

            public override int Count
            {
                // There are always two rows, matching the two positions that SortItemSelected can
                // report.
                get { return 2; }
            }

            public override Java.Lang.Object GetItem(int position)
            {
                return null;
            }

            /// <summary>
            /// The position also serves as the id.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            /// <summary>
            /// Closed spinner face: a view with zero padding and 13sp text is created only when no
            /// view is recycled. A recycled view is reused as it is, and only its text is set.
            /// </summary>
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                TextView textView;
                if (convertView == null)
                {
                    convertView = textView = CreateTextView(parent.Context,0,13);
                    RemoveDivider(parent);
                }
                else
                {
                    textView = (TextView) convertView;
                }
                textView.Text = position == 0 ? _recommendedLabel : _distanceLabel;
                return convertView;
            }

            public override View GetDropDownView(int position, View convertView, ViewGroup parent)
            {
                TextView textView;
                if (convertView == null)
                {
                    // Dropdown rows get 10dp padding and 15sp text, larger than the closed face.
                    convertView = textView = CreateTextView(parent.Context, Helpers.ToDp(10),15);
                    RemoveDivider(parent);
                }
                else
                {
                    textView = (TextView)convertView;
                }
                textView.Text = position == 0 ? _recommendedLabel : _distanceLabel;
                return convertView;
			}

			#endregion

            #region HelperMethods
            /// <summary>
            /// Sets white text sized in scaled pixels, the same padding on all four sides, and the
            /// background color given at construction.
            /// </summary>
            TextView CreateTextView(Context context, int padding, int textSize)
            {
                var tv = new TextView(context);
                tv.SetTextColor(Color.White);
                tv.SetTextSize(ComplexUnitType.Sp, textSize);
                tv.SetPadding(padding, padding, padding, padding);
                tv.SetBackgroundColor(_backgroundColor);
                return tv;
            }

            /// <summary>
            /// When the dropdown parent is a ListView, gives it a one-pixel gray divider between
            /// rows; any other parent is left as it is. This runs each time a new row view is
            /// created.
            /// </summary>
            void RemoveDivider(ViewGroup parent)
            {
                var lv = parent as ListView;
                if (lv == null)
                {
                    return;
                }

                lv.Divider = new ColorDrawable(Color.Gray);
                lv.DividerHeight = 1;
            }

			#endregion
        }

        #endregion
    }
}
