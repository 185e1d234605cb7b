/*
 * Drives a two-level checklist of CategoryFoodFun entries in an expandable list, with main
 * categories as groups and their sub-categories as children. The selection is stored as
 * sub-category ids, and SetSelectedBaseCats derives the group state from them: a group is selected
 * when all its children are picked and active when at least one is. Tapping a child toggles it and
 * recomputes the group state, while tapping a group checks or unchecks all its children at once.
 * Each tap ends in NotifyDataSetChanged so the check images redraw, and callers read the result
 * through GetSelectedSubcategories and GetSelectedMainCategories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using Java.Lang;

namespace AthensGuide.Droid.Adapters
{
    public class AdapterFoodFunCategoryExList : BaseExpandableListAdapter
    {
        private readonly Context _context;
        private readonly List<CategoryFoodFun> _mainCategories;
        /// <summary>
        /// Maps each main category id to its children. SetSelectedBaseCats and the click handlers
        /// index it directly, so every main category must have an entry, while GetChildrenCount and
        /// GetChildView tolerate a missing one.
        /// </summary>
        private Dictionary<int, List<CategoryFoodFun>> _subCategories;

        private HashSet<int> _selectedSubCats;
        /// <summary>
        /// Groups whose children are all selected; this set drives the group check image. A group
        /// with no children counts as selected, since every set is a superset of the empty set.
        /// </summary>
        private HashSet<int> _selectedBaseCats;
        /// <summary>
        /// Groups with at least one selected sub-category. This set follows the selected sub-categories.
        /// </summary>
        private HashSet<int> _activeBaseCats; 

        public AdapterFoodFunCategoryExList(Context context, List<CategoryFoodFun> listDataHeader,
                    Dictionary<int, List<CategoryFoodFun>> listChildData, List<int> selectedSubCategories)
        {
            _context = context;
            _mainCategories = listDataHeader;
            _subCategories = listChildData;

            // A null list starts with nothing selected; copying into a HashSet also drops
            // duplicate ids.
            _selectedSubCats = new HashSet<int>(selectedSubCategories ?? new List<int>());
            _activeBaseCats = new HashSet<int>();
            SetSelectedBaseCats();
        }

        /// <summary>
        /// Rebuilds both group sets from _selectedSubCats. For example, group 5 with children 10
        /// and 11 and a selection of {10} gives active {5} and selected {}; selecting 11 as well
        /// puts 5 in both sets.
        /// </summary>
        private void SetSelectedBaseCats()
        {
            _selectedBaseCats = new HashSet<int>();
            _activeBaseCats.Clear();
            foreach (var baseCat in _mainCategories)
            {
                var id = baseCat.CategoryId;
                var subIds = _subCategories[id].Select(sc => sc.CategoryId);
                var set = new HashSet<int>(subIds);

                if (_selectedSubCats.IsSupersetOf(set))
                {
                    _selectedBaseCats.Add(id);
                }

                var intersect = _selectedSubCats.Intersect(subIds.ToList());

                if (intersect.Any())
                {
                    _activeBaseCats.Add(id);
                }
                
            }
        }

        public List<int> GetSelectedSubcategories()
        {
            return _selectedSubCats.ToList();
        }

        /// <summary>
        /// The union is needed because GroupCheckboxOnClick adds a fully checked group to
        /// _selectedBaseCats without adding it to _activeBaseCats.
        /// </summary>
        public List<int> GetSelectedMainCategories()
        {
            return _selectedBaseCats.Union(_activeBaseCats).ToList();
        }

        /// <summary>
        /// No data object is returned; the row views read categories straight from the lists
        /// instead.
        /// </summary>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        /// <summary>
        /// Ids are plain positions: the child's index within its group, and the group's index in
        /// the group list.
        /// </summary>
        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            List<CategoryFoodFun> approvedCats;
            var catId = _mainCategories.ElementAt(groupPosition).CategoryId;
            return _subCategories.TryGetValue(catId, out approvedCats) ? approvedCats.Count : 0;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override int GroupCount => _mainCategories.Count;

        public override bool HasStableIds => true;

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            var reuse = convertView;
            CategoryFoodFun category;
            List<CategoryFoodFun> cats;
            if (_subCategories.TryGetValue(_mainCategories.ElementAt(groupPosition).CategoryId, out cats))
            {
                category = cats[childPosition];
            }
            else
            {
                category = null;
            }

            ChildViewHolder childVH;
            if (reuse == null)
            {
                childVH = new ChildViewHolder();

                convertView = LayoutInflater.From(_context).Inflate(Resource.Layout.ListItemFoodFunCategory, null);
                childVH.Name = convertView.FindViewById<TextView>(Resource.Id.categoryName);
                childVH.ChildCheckbox = convertView.FindViewById<ImageView>(Resource.Id.expand_image);

                convertView.Tag = childVH;
            }
            else
            {
                childVH = (ChildViewHolder)convertView.Tag;
            }

            try
            {
                // The tag carries both positions so the shared click handler knows which child was
                // tapped on this possibly recycled view.
                childVH.ChildCheckbox.Tag = new ChildClickTag(groupPosition, childPosition);
                // Removing before adding keeps exactly one subscription when a recycled view is
                // bound again; otherwise each rebind would add another handler, and one tap would
                // toggle the child several times.
                childVH.ChildCheckbox.Click -= ChildCheckboxOnClick;
                childVH.ChildCheckbox.Click += ChildCheckboxOnClick;

                // If the group has no child list, category is null and this access throws; the
                // catch logs it and returns the row without updating its text.
                childVH.Name.Text = category.Name;
                var selected = _selectedSubCats.Contains(category.CategoryId);
                childVH.ChildCheckbox.SetImageResource(selected ? Resource.Drawable.checked_selector : Resource.Drawable.unchecked_selector);
            }
            catch (System.Exception ex)
            {
                Android.Util.Log.Error("AdapterFoodFunCategories", ex.Message);
            }

            return convertView;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            var reuse = convertView;
            var group = _mainCategories[groupPosition];

            GroupViewHolder groupVH;
            if (reuse == null)
            {
                groupVH = new GroupViewHolder();

                convertView = LayoutInflater.From(_context).Inflate(Resource.Layout.ListItemMainCategory, null);
                groupVH.Name = convertView.FindViewById<TextView>(Resource.Id.categoryName);
                groupVH.GroupCheckbox = convertView.FindViewById<ImageView>(Resource.Id.expand_image);

                groupVH.ExpansionArrow = convertView.FindViewById<ImageView>(Resource.Id.expansion_indicator);

                convertView.Tag = groupVH;
            }
            else
            {
                groupVH = (GroupViewHolder)convertView.Tag;
            }

            try
            {
                // The group position goes into Tag so GroupCheckboxOnClick can find the group.
                groupVH.GroupCheckbox.Tag = groupPosition;
                groupVH.GroupCheckbox.Click -= GroupCheckboxOnClick;
                groupVH.GroupCheckbox.Click += GroupCheckboxOnClick;

                groupVH.Name.Text = group.Name;
                groupVH.ExpansionArrow.SetImageResource(isExpanded ? Resource.Drawable.ic_arrow_up:Resource.Drawable.ic_arrow_down);
                // Only a fully selected group shows as checked; a partly selected group shows as
                // unchecked.
                var selected = _selectedBaseCats.Contains(group.CategoryId);
                groupVH.GroupCheckbox.SetImageResource(selected ? Resource.Drawable.checked_selector : Resource.Drawable.unchecked_selector);
            }
            catch (System.Exception ex)
            {
                Android.Util.Log.Error("AdapterFoodFunCategories", ex.Message);
            }

            return convertView;
        }

        /// <summary>
        /// Toggles a whole group: if it was fully selected, it and all its children are cleared;
        /// otherwise all its children are added and the group is marked selected.
        /// </summary>
        private void GroupCheckboxOnClick(object sender, EventArgs eventArgs)
        {
            var groupPos = (int)((View)sender).Tag;
            var id = _mainCategories[groupPos].CategoryId;
            if (_selectedBaseCats.Remove(id))
            {
                _activeBaseCats.Remove(id);
                foreach (var sc in _subCategories[id].Select(sc => sc.CategoryId))
                {
                    _selectedSubCats.Remove(sc);
                }
            }
            else
            {
                _selectedBaseCats.Add(id);
                foreach (var sc in _subCategories[id].Select(sc => sc.CategoryId))
                {
                    _selectedSubCats.Add(sc);
                }
            }

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Toggles one child, then recomputes both group sets so the group check follows; for
        /// example, unchecking one child of a fully checked group unchecks the group.
        /// </summary>
        private void ChildCheckboxOnClick(object sender, EventArgs eventArgs)
        {
            var tag = (ChildClickTag)((View)sender).Tag;
            var groupPos = tag.GroupPos;
            var parentId = _mainCategories[groupPos].CategoryId;

            var childPos = tag.ChildPos;
            var childId = _subCategories[parentId][childPos].CategoryId;

            // Remove returns false when the id was absent, so one call both tests and clears the
            // selection.
            if (!_selectedSubCats.Remove(childId))
            {
                _selectedSubCats.Add(childId);
            }
            SetSelectedBaseCats();

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Holders derive from Java.Lang.Object because a view's Tag must hold a Java object.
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

        /// <summary>
        /// Packs the group and child positions into one Java object for the child checkbox Tag.
        /// </summary>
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
