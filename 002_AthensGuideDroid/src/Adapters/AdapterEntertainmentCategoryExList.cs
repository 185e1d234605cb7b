/*
 * Backs an expandable list whose groups are main categories and whose rows are event or business
 * subcategories, so the user can tick single subcategories or a whole group at once. Selection
 * lives in three id sets, one per point type, seeded from the constructor lists. After the
 * constructor and after every click, SetSelectedBaseCats rebuilds the per-group state from those
 * sets. Click handlers on the checkbox images read positions from the view Tag, change the sets,
 * recompute, and call NotifyDataSetChanged to redraw. Activity groups report no rows, and their
 * group view hides the hidden_group layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Helpers;
using Constants = AthensGuide.Helpers.Constants;

namespace AthensGuide.Droid.Adapters
{
    public class AdapterEntertainmentCategoryExList : BaseExpandableListAdapter
    {
        private readonly Context _context;
        /// <summary>
        /// Group order matches this list's order. Each name must be a key in the dictionary for its
        /// PointType, because SetSelectedBaseCats and GroupCheckboxOnClick use the dictionary
        /// indexer, which throws KeyNotFoundException for a missing key.
        /// </summary>
        private readonly List<GeneralCategory> _mainCategories;
        private readonly Dictionary<string, List<SubCategory>> _eventSubCategories;
        /// <summary>
        /// Business rows are keyed by main category name like the others, but they are identified
        /// by CategoryId rather than SubCategoryId.
        /// </summary>
        private readonly Dictionary<string, List<CategoryFoodFun>> _bussinessSubCategories;
        private readonly Dictionary<string, List<SubCategory>> _activitySubCategories;

        /// <summary>
        /// These sets are the adapter's own copies of the constructor lists, so toggling never
        /// changes the caller's lists. A null list gives an empty set.
        /// </summary>
        private readonly HashSet<int> _selectedEventSubCats;
        private readonly HashSet<int> _selectedBussSubCats;
        private readonly HashSet<int> _selectedActSubCats;

        /// <summary>
        /// Holds the names of groups whose every child id is selected. This set alone drives the
        /// group checkbox image.
        /// </summary>
        private HashSet<string> _selectedBaseCats;

        /// <summary>
        /// Holds the names of groups with at least one selected child id.
        /// </summary>
        private HashSet<string> _activeBaseCats;

        public AdapterEntertainmentCategoryExList(
            Context context,
            List<GeneralCategory> listDataHeader,
            Dictionary<string, List<SubCategory>> listChildDataEvent,
            Dictionary<string, List<CategoryFoodFun>> listChildDataBuss,
            Dictionary<string, List<SubCategory>> listChildDataAct,
            List<int> selectedEventSubCategories,
            List<int> selectedBussCategories,
            List<int> selectedActCategories)
        {
            _context = context;
            _mainCategories = listDataHeader;
            _eventSubCategories = listChildDataEvent;
            _bussinessSubCategories = listChildDataBuss;
            _activitySubCategories = listChildDataAct;
            _selectedEventSubCats = new HashSet<int>(selectedEventSubCategories ?? new List<int>());
            _selectedBussSubCats = new HashSet<int>(selectedBussCategories ?? new List<int>());
            _selectedActSubCats = new HashSet<int>(selectedActCategories ?? new List<int>());
            _selectedBaseCats = new HashSet<string>();
            _activeBaseCats = new HashSet<string>();
            // Group state has to exist before the first GetGroupView call reads _selectedBaseCats.
            SetSelectedBaseCats();
        }

        /// <summary>
        /// Rebuilds both group sets from scratch from the id sets. For a group with children {3,5}:
        /// selection {3} marks it active only, and selection {3,5,9} marks it selected and active.
        /// A group with no children counts as selected but never as active, because any set is a
        /// superset of the empty set.
        /// </summary>
        private void SetSelectedBaseCats()
        {
            _selectedBaseCats = new HashSet<string>();
            _activeBaseCats = new HashSet<string>();

            foreach (var mainCategory in _mainCategories)
            {
                string catName = mainCategory.Name;
                
                if (mainCategory.PointType == Constants.PointType.Event)
                {
                    var eventSubCatIds = _eventSubCategories[catName].Select(sc => sc.SubCategoryId);

                    // The superset test means every child of this group is selected; ids that
                    // belong to other groups do not affect the result.
                    if (_selectedEventSubCats.IsSupersetOf(new HashSet<int>(eventSubCatIds)))
                    {
                        _selectedBaseCats.Add(catName);
                    }
                    if (eventSubCatIds.ToList().Intersect(_selectedEventSubCats).Any())
                    {
                        _activeBaseCats.Add(catName);
                    }
                }
                else if (mainCategory.PointType == Constants.PointType.Business)
                {
                    var businessSubcatIds = _bussinessSubCategories[catName].Select(sc => sc.CategoryId).ToArray();
                    if (_selectedBussSubCats.IsSupersetOf(new HashSet<int>(businessSubcatIds)))
                    {
                        _selectedBaseCats.Add(catName);
                    }
                    if (businessSubcatIds.ToList().Intersect(_selectedBussSubCats).Any())
                    {
                        _activeBaseCats.Add(catName);
                    }
                }
                else //PointType.Activity
                {
                    // Any point type other than Event or Business is looked up in the activity
                    // dictionary.
                    var actSubcatIds = _activitySubCategories[catName].Select(sc => sc.SubCategoryId);
                    if (_selectedActSubCats.IsSupersetOf(new HashSet<int>(actSubcatIds)))
                    {
                        _selectedBaseCats.Add(catName);
                    }
                    if (actSubcatIds.ToList().Intersect(_selectedActSubCats).Any())
                    {
                        _activeBaseCats.Add(catName);
                    }
                }
            }
        }

        /// <summary>
        /// Each getter returns a new list, so the caller can change it without touching the
        /// adapter's state.
        /// </summary>
        public List<int> GetSelectedEventSubcategories()
        {
            return _selectedEventSubCats.ToList();
        }

        public List<int> GetSelectedBussinessSubcategories()
        {
            return _selectedBussSubCats.ToList();
        }

        public List<int> GetSelectedActivitySubcategories()
        {
            return _selectedActSubCats.ToList();
        }

        /// <summary>
        /// Reports every group that is fully or partly selected. The union only adds something
        /// beyond _activeBaseCats for groups with no children, which count as selected but not
        /// active.
        /// </summary>
        public List<string> GetSelectedMainCategories()
        {
            return _selectedBaseCats.Union(_activeBaseCats).ToList();
        }

        /// <summary>
        /// Both GetChild and GetGroup return null; the view methods read their data by position
        /// from the adapter's own collections instead.
        /// </summary>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            // Activity groups, and groups missing from their dictionary, report zero rows and
            // cannot show children. TryGetValue tolerates a missing key here, unlike
            // SetSelectedBaseCats.
            GeneralCategory category = _mainCategories.ElementAt(groupPosition);
            if (category.PointType == Constants.PointType.Event)
            {
                List<SubCategory> subCategories;
                if (_eventSubCategories.TryGetValue(category.Name, out subCategories))
                {
                    return subCategories.Count;
                }

                return 0;
            }
            if (category.PointType == Constants.PointType.Business)
            {
                List<CategoryFoodFun> subCategories;
                if (_bussinessSubCategories.TryGetValue(category.Name, out subCategories))
                {
                    return subCategories.Count;
                }

                return 0;
            }

            return 0;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override int GroupCount
        {
            get
            {
                return _mainCategories.Count;
            }
        }

        /// <summary>
        /// Stable ids hold only as long as positions do, because GetGroupId and GetChildId return
        /// the positions themselves.
        /// </summary>
        public override bool HasStableIds
        {
            get
            {
                return true;
            }
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        /// <summary>
        /// If the group type has no matching key, or is Activity, the row keeps its empty text and
        /// shows as unchecked.
        /// </summary>
        public override Android.Views.View GetChildView(int groupPosition, int childPosition, bool isLastChild, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            ChildViewHolder viewHolder;

            string text = string.Empty;
            bool selected = false;
            if (convertView == null)
            {
                viewHolder = new ChildViewHolder();
                convertView = LayoutInflater.From(_context).Inflate(Resource.Layout.list_item_cat_child, null);
                viewHolder.Name = convertView.FindViewById<TextView>(Resource.Id.child_item);
                viewHolder.ChildCheckbox = convertView.FindViewById<ImageView>(Resource.Id.child_checkbox);
                convertView.Tag = viewHolder;
            }
            else
            {
                viewHolder = (ChildViewHolder)convertView.Tag;
            }

            GeneralCategory category = _mainCategories.ElementAt(groupPosition);
            if (category.PointType == Constants.PointType.Event)
            {
                if (_eventSubCategories.ContainsKey(category.Name))
                {
                    var subcategory = _eventSubCategories[category.Name][childPosition];
                    text = subcategory.Name;
                    selected = _selectedEventSubCats.Contains(subcategory.SubCategoryId);
                }
            }
            else if (category.PointType == Constants.PointType.Business)
            {
                if (_bussinessSubCategories.ContainsKey(category.Name))
                {
                    var subcategory = _bussinessSubCategories[category.Name][childPosition];
                    text = subcategory.Name;
                    selected = _selectedBussSubCats.Contains(subcategory.CategoryId);
                }
            }

            try
            {
                // The tag carries both positions, because a recycled checkbox may now stand for a
                // different row.
                viewHolder.ChildCheckbox.Tag = new ChildClickTag(groupPosition, childPosition);
                // Removing the handler before adding it leaves exactly one handler on a recycled
                // view. With two handlers, one tap would toggle the id twice and change nothing.
                viewHolder.ChildCheckbox.Click -= ChildCheckboxOnClick;
                viewHolder.ChildCheckbox.Click += ChildCheckboxOnClick;
                viewHolder.Name.Text = text;
                viewHolder.ChildCheckbox.SetImageResource(selected ? Resource.Drawable.chekcbox_yes_l : Resource.Drawable.chekcbox_no_l);
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("AdapterFoodFunCategories", ex.Message);
            }

            return convertView;
        }

        public override Android.Views.View GetGroupView(int groupPosition, bool isExpanded, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            // http://stackoverflow.com/questions/23352126/expand-list-view-under-action-bar

            View view = convertView;
            GeneralCategory category = _mainCategories[groupPosition];

            GroupViewHolder viewHolder;
            // The null test on the copy decides whether to inflate a new row or reuse the holder
            // from convertView's Tag.
            if (view == null)
            {
                viewHolder = new GroupViewHolder();

                convertView = LayoutInflater.From(_context).Inflate(Resource.Layout.list_item_cat_expandable, null);
                viewHolder.Name = convertView.FindViewById<TextView>(Resource.Id.group_item);
                viewHolder.GroupCheckbox = convertView.FindViewById<ImageView>(Resource.Id.group_checkbox);
                viewHolder.ExpansionArrow = convertView.FindViewById<ImageView>(Resource.Id.expansion_arrow);
                convertView.Tag = viewHolder;
            }
            else
            {
                viewHolder = (GroupViewHolder)convertView.Tag;
            }

            try
            {
                // The group position is stored as a boxed int, and GroupCheckboxOnClick casts it
                // back from the Tag.
                viewHolder.GroupCheckbox.Tag = groupPosition;
                viewHolder.GroupCheckbox.Click -= GroupCheckboxOnClick;
                viewHolder.GroupCheckbox.Click += GroupCheckboxOnClick;
                
                var hiddenGroup = convertView.FindViewById<RelativeLayout>(Resource.Id.hidden_group);
                hiddenGroup.Visibility = 
                    category.PointType == Constants.PointType.Activity ? 
                    ViewStates.Gone : 
                    ViewStates.Visible;
                viewHolder.Name.Text = category.Name;
                viewHolder.ExpansionArrow.SetImageResource(isExpanded ? Resource.Drawable.arrow_up : Resource.Drawable.arrow_down);
                // Only full selection shows a ticked group, so a partly selected group appears
                // unticked.
                bool selected = _selectedBaseCats.Contains(category.Name);
                viewHolder.GroupCheckbox.SetImageResource(selected ? Resource.Drawable.chekcbox_yes_b : Resource.Drawable.chekcbox_no_b);
            }
            catch (Exception ex)
            {
                Android.Util.Log.Error("AdapterUsefulCategories", ex.Message);
            }

            return convertView;
        }

        /// <summary>
        /// Toggles a whole group. If Remove succeeds, the group was fully selected and all its
        /// child ids are cleared. Otherwise every child id is added: with children {3,5} and
        /// selection {3}, the group is not in the set, so 3 and 5 both end up selected.
        /// </summary>
        void GroupCheckboxOnClick(object sender, EventArgs eventArgs)
        {
            int groupPos = (int)((View)sender).Tag;
            var catName = _mainCategories[groupPos].Name;

            // remove from base categories
            if (_selectedBaseCats.Remove(catName))
            {
                // deselect all subcategories
                if (_mainCategories[groupPos].PointType == Constants.PointType.Event)
                {
                    foreach (int subcatId in _eventSubCategories[catName].Select(sc => sc.SubCategoryId))
                    {
                        _selectedEventSubCats.Remove(subcatId);
                    }
                }
                else if (_mainCategories[groupPos].PointType == Constants.PointType.Business)
                {
                    foreach (int subcatId in _bussinessSubCategories[catName].Select(sc => sc.CategoryId))
                    {
                        _selectedBussSubCats.Remove(subcatId);
                    }
                }
                else //PointType.Activity
                {
                    foreach (int subcatId in _activitySubCategories[catName].Select(sc => sc.SubCategoryId))
                    {
                        _selectedActSubCats.Remove(subcatId);
                    }
                }
            }
            else
            {
                _selectedBaseCats.Add(catName);

                // select all subcategories
                if (_mainCategories[groupPos].PointType == Constants.PointType.Event)
                {
                    foreach (int subcatId in _eventSubCategories[catName].Select(sc => sc.SubCategoryId))
                    {
                        _selectedEventSubCats.Add(subcatId);
                    }
                }
                else if (_mainCategories[groupPos].PointType == Constants.PointType.Business)
                {
                    foreach (int subcatId in _bussinessSubCategories[catName].Select(sc => sc.CategoryId))
                    {
                        _selectedBussSubCats.Add(subcatId);
                    }
                }
                else //PointType.Activity
                {
                    foreach (int subcatId in _activitySubCategories[catName].Select(sc => sc.SubCategoryId))
                    {
                        _selectedActSubCats.Add(subcatId);
                    }
                }
            }

            // The direct edit to _selectedBaseCats is replaced by the rebuild, which also brings
            // _activeBaseCats in line with the new ids.
            SetSelectedBaseCats();

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Toggles one child id: Remove returns false when the id is absent, and then Add selects
        /// it. The event collections are used when IsStandardCategory is true, and the business
        /// ones otherwise.
        /// </summary>
        void ChildCheckboxOnClick(object sender, EventArgs eventArgs)
        {
            ChildClickTag tag = (ChildClickTag)((View)sender).Tag;
            int groupPos = tag.GroupPos;
            var catName = _mainCategories[groupPos].Name;
            int childPos = tag.ChildPos;
            if (_mainCategories[groupPos].IsStandardCategory)
            {
                var subcatId = _eventSubCategories[catName][childPos].SubCategoryId;
                if (!_selectedEventSubCats.Remove(subcatId))
                {
                    _selectedEventSubCats.Add(subcatId);
                }
            }
            else
            {
                var subcatId = _bussinessSubCategories[catName][childPos].CategoryId;
                if (!_selectedBussSubCats.Remove(subcatId))
                {
                    _selectedBussSubCats.Add(subcatId);
                }
            }

            SetSelectedBaseCats();

            NotifyDataSetChanged();
        }

        /// <summary>
        /// The holders derive from Java.Lang.Object so they can be stored in View.Tag.
        /// </summary>
        private class GroupViewHolder : Java.Lang.Object
        {
            public ImageView ExpansionArrow;
            public TextView Name;
            public ImageView GroupCheckbox;
        }

        private class ChildViewHolder : Java.Lang.Object
        {
            public TextView Name;
            public ImageView ChildCheckbox;
        }

        private class ChildClickTag : Java.Lang.Object
        {
            public int GroupPos;
            public int ChildPos;

            public ChildClickTag(int groupPos, int childPos)
            {
                GroupPos = groupPos;
                ChildPos = childPos;
            }
        }
    }
}
