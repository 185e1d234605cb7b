/*
 * Backs a two-level expandable list of categories with checkboxes. Each group is a main category,
 * and its children come from one of two dictionaries keyed by category name; the
 * IsStandardCategory flag decides which dictionary. Selected child ids are kept in two integer
 * sets, one per dictionary, and the state of each group is derived from these sets rather than
 * stored separately. After every checkbox tap the sets are changed, SetSelectedBaseCats recomputes
 * the group states, and the list is redrawn. Callers read the result through the three Get
 * methods.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using Java.Lang;
using Object = Java.Lang.Object;

namespace AthensGuide.Droid.Adapters
{
    public class AdapterUsefulCategoriesExList : BaseExpandableListAdapter
    {
        /// <summary>
        /// Caches the looked-up views of a group row in the row's Tag, which must be a Java object.
        /// </summary>
        private class GroupViewHolder : Object
        {
            public ImageView ExpansionArrow;
            public TextView Name;
            public ImageView GroupCheckbox;
        }

        private class ChildViewHolder : Object
        {
            public TextView Name;
            public ImageView ChildCheckbox;
        }

        /// <summary>
        /// Carries both positions of a child row on its checkbox, so the shared click handler knows
        /// which subcategory was tapped.
        /// </summary>
        private class ChildClickTag : Object
        {
            public int GroupPos;
            public int ChildPos;

            public ChildClickTag(int groupPos, int childPos)
            {
                GroupPos = groupPos;
                ChildPos = childPos;
            }
        }

        private readonly Context _context;
        private readonly List<GeneralCategory> _mainCategories;
        /// <summary>
        /// Child rows for standard categories, keyed by category name; the list index is the child
        /// position.
        /// </summary>
        private readonly Dictionary<string, List<SubCategory>> _attractionSubCategories;
        /// <summary>
        /// Child rows for the other categories, keyed by category name; the list index is the child
        /// position.
        /// </summary>
        private readonly Dictionary<string, List<CategoryFoodFun>> _bussinessSubCategories;

        /// <summary>
        /// Each dictionary's ids are kept in their own set, so the same number can be selected in
        /// the attraction set and the business set independently.
        /// </summary>
        private readonly HashSet<int> _selectedAttrSubCats;
        private readonly HashSet<int> _selectedBussSubCats;

        /// <summary>
        /// Names of groups in which every subcategory is selected; this set decides the group
        /// checkbox.
        /// </summary>
        private HashSet<string> _selectedBaseCats;
        /// <summary>
        /// Names of groups in which at least one subcategory is selected.
        /// </summary>
        private HashSet<string> _activeBaseCats;

        public AdapterUsefulCategoriesExList(Context context, List<GeneralCategory> listDataHeader,
            Dictionary<string, List<SubCategory>> listChildDataAttr, Dictionary<string, List<CategoryFoodFun>> listChildDataBuss,
            List<int> selectedAttrSubCategories, List<int> selectedBussCategories)
        {
            _context = context;
            _mainCategories = listDataHeader;
            _attractionSubCategories = listChildDataAttr;
            _bussinessSubCategories = listChildDataBuss;

            // A null list counts as no selection, and duplicate ids collapse into one entry.
            _selectedAttrSubCats = new HashSet<int>(selectedAttrSubCategories ?? new List<int>());
            _selectedBussSubCats = new HashSet<int>(selectedBussCategories ?? new List<int>());
            _selectedBaseCats = new HashSet<string>();
            _activeBaseCats = new HashSet<string>();
            SetSelectedBaseCats();
        }

        /// <summary>
        /// Rebuilds both group sets from the id sets. For example, if a group has subcategories 4,
        /// 5 and 6 and only 4 and 5 are selected, the group is active but not selected; selecting 6
        /// makes it selected as well. A group with no subcategories counts as selected, because any
        /// set is a superset of the empty set, but it is never active.
        /// </summary>
        private void SetSelectedBaseCats()
        {
            _selectedBaseCats = new HashSet<string>();
            _activeBaseCats = new HashSet<string>();
            foreach (var generalCategory in _mainCategories)
            {
                var key = generalCategory.Name;
                if (generalCategory.IsStandardCategory)
                {
                    var catSubCats = (from sc in _attractionSubCategories[key] select sc.SubCategoryId);
                    if (_selectedAttrSubCats.IsSupersetOf(new HashSet<int>(catSubCats)))
                        _selectedBaseCats.Add(key);
                    if (catSubCats.ToList().Intersect(_selectedAttrSubCats).Any())
                        _activeBaseCats.Add(key);
                }
                else
                {
                    var catSubCats = (from sc in _bussinessSubCategories[key] select sc.CategoryId);
                    if (_selectedBussSubCats.IsSupersetOf(new HashSet<int>(catSubCats)))
                        _selectedBaseCats.Add(key);
                    if (catSubCats.ToList().Intersect(_selectedBussSubCats).Any())
                        _activeBaseCats.Add(key);                    
                }
            }
        }

        public List<int> GetSelectedAttractionSubcategories()
        {
            return _selectedAttrSubCats.ToList();
        }

        public List<int> GetSelectedBussinessSubcategories()
        {
            return _selectedBussSubCats.ToList();
        }

        /// <summary>
        /// Returns every group that is fully or partly selected; a group with one of its three
        /// subcategories checked is returned even though its group checkbox shows empty.
        /// </summary>
        public List<string> GetSelectedMainCategories()
        {
            return _selectedBaseCats.Union(_activeBaseCats).ToList();
        }

        public override Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        /// <summary>
        /// A group whose name is missing from its dictionary shows no children.
        /// </summary>
        public override int GetChildrenCount(int groupPosition)
        {
            var categ = _mainCategories.ElementAt(groupPosition);
            if (categ.IsStandardCategory)
            {
                List<SubCategory> subcategories;
                if (_attractionSubCategories.TryGetValue(categ.Name, out subcategories))
                    return subcategories.Count;
                else return 0;
            }
            List<CategoryFoodFun> subcategs;
            if (_bussinessSubCategories.TryGetValue(categ.Name, out subcategs))
                return subcategs.Count;
            return 0;
        }

        public override Object GetGroup(int groupPosition)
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
            ChildViewHolder holder;
            string text = string.Empty;
            bool checkStatus = false;

            // Inflates a new row only when no recycled row is offered; otherwise the holder stored
            // in the recycled row's Tag is reused.
            if (convertView == null)
            {
                holder = new ChildViewHolder();
                convertView = LayoutInflater.From(_context).Inflate(Resource.Layout.item_category_child_attr, null);
                
                holder.Name = convertView.FindViewById<TextView>(Resource.Id.c_name);
                holder.ChildCheckbox = convertView.FindViewById<ImageView>(Resource.Id.child_checkbox);

                convertView.Tag = holder;
            }
            else
                holder = (ChildViewHolder)convertView.Tag;

            // Text stays empty and the box unchecked when the group name has no entry in its
            // dictionary.
            var categ = _mainCategories.ElementAt(groupPosition);
            if (categ.IsStandardCategory)
            {
                if (_attractionSubCategories.ContainsKey(categ.Name))
                {
                    var subcategory = _attractionSubCategories[categ.Name][childPosition];
                    text = subcategory.Name;
                    checkStatus = _selectedAttrSubCats.Contains(subcategory.SubCategoryId);
                }
            }
            else
            {
                if (_bussinessSubCategories.ContainsKey(categ.Name))
                {
                    var subcategory = _bussinessSubCategories[categ.Name][childPosition];
                    text = subcategory.Name;
                    checkStatus = _selectedBussSubCats.Contains(subcategory.CategoryId);                    
                }
            }
            try
            {
                // The tag is reset on every bind, because a recycled row may now show a different
                // child.
                holder.ChildCheckbox.Tag = new ChildClickTag(groupPosition, childPosition);
                // Removing the handler before adding it keeps one subscription per checkbox.
                // Without this, each rebind of a recycled row would add another subscription, and
                // one tap would toggle the id several times; an even number of toggles leaves it
                // unchanged.
                holder.ChildCheckbox.Click -= ChildCheckboxOnClick;
                holder.ChildCheckbox.Click += ChildCheckboxOnClick;

                holder.Name.Text = text;
                holder.ChildCheckbox.SetImageResource(checkStatus ? Resource.Drawable.icon_checkbox_filled_wide : Resource.Drawable.icon_checkbox_empty_wide);
            }
            catch (System.Exception ex)
            {
                Log.Error("AdapterFoodFunCategories", ex.Message);
            }

            return convertView;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            var cView = convertView;
            var category = _mainCategories[groupPosition];
            GroupViewHolder holder;
            if (cView == null)
            {
                holder = new GroupViewHolder();
                convertView = LayoutInflater.From(_context).Inflate(Resource.Layout.item_category_group, null);
                holder.Name = convertView.FindViewById<TextView>(Resource.Id.cat_name);
                holder.GroupCheckbox = convertView.FindViewById<ImageView>(Resource.Id.group_checkbox);
                holder.ExpansionArrow = convertView.FindViewById<ImageView>(Resource.Id.cat_arrow);
                convertView.Tag = holder;
            }
            else
                holder = (GroupViewHolder)convertView.Tag;

            try
            {
                // The int is stored in the Tag as a Java object and unwrapped by the cast in
                // GroupCheckboxOnClick.
                holder.GroupCheckbox.Tag = groupPosition;
                holder.GroupCheckbox.Click -= GroupCheckboxOnClick;
                holder.GroupCheckbox.Click += GroupCheckboxOnClick;

                holder.Name.Text = category.Name;
                holder.ExpansionArrow.SetImageResource(isExpanded ? Resource.Drawable.arrow_up_gray : Resource.Drawable.arrow_down_gray);
                // The group box shows checked only when every subcategory is selected, not when
                // just some are.
                var isChecked = _selectedBaseCats.Contains(category.Name);
                holder.GroupCheckbox.SetImageResource(isChecked ? Resource.Drawable.checkbox_filled : Resource.Drawable.checkbox_empty);
            }
            catch (System.Exception ex)
            {
                Log.Error("AdapterUsefulCategories", ex.Message);
            }

            return convertView;
        }

        /// <summary>
        /// Toggles a whole group. If the group was fully selected, all its subcategory ids are
        /// cleared. Otherwise all of them are added, including when only some were selected, so a
        /// partly checked group becomes fully checked on the first tap.
        /// </summary>
        void GroupCheckboxOnClick(object sender, System.EventArgs eventArgs)
        {
            var groupPos = (int)((ImageView)sender).Tag;
            var category = _mainCategories[groupPos];
            var categName = category.Name;

            if (_selectedBaseCats.Remove(categName))
            {
                if (_mainCategories[groupPos].IsStandardCategory)
                {
                    var subCategsId = from sc in _attractionSubCategories[categName] select sc.SubCategoryId;
                    foreach (var subCategId in subCategsId)
                        _selectedAttrSubCats.Remove(subCategId);
                }
                else
                {
                    var subCategsId = from sc in _bussinessSubCategories[categName] select sc.CategoryId;
                    foreach (var subCategId in subCategsId)
                        _selectedBussSubCats.Remove(subCategId);
                }
            }
            else
            {
                _selectedBaseCats.Add(categName);
                if (_mainCategories[groupPos].IsStandardCategory)
                {
                    var subCategsId = from sc in _attractionSubCategories[categName] select sc.SubCategoryId;
                    foreach (var subCategId in subCategsId)
                        _selectedAttrSubCats.Add(subCategId);
                }
                else
                {
                    var subCategsId = from sc in _bussinessSubCategories[categName] select sc.CategoryId;
                    foreach (var subCategId in subCategsId)
                        _selectedBussSubCats.Add(subCategId);
                }
            }

            // The group sets are recomputed from the ids rather than taken from the toggle above,
            // and the redraw then updates both the group box and its child boxes.
            SetSelectedBaseCats();

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Toggles one subcategory: Remove returns false when the id was absent, and the id is then
        /// added. The recompute that follows may check or uncheck the group box, for example when
        /// the last unchecked child is ticked.
        /// </summary>
        void ChildCheckboxOnClick(object sender, System.EventArgs eventArgs)
        {
            var tag = (ChildClickTag)((ImageView)sender).Tag;
            var groupPos = tag.GroupPos;
            var category = _mainCategories[groupPos];
            var categName = category.Name;
            var subCategPos = tag.ChildPos;

            if (_mainCategories[groupPos].IsStandardCategory)
            {
                var subCategId = _attractionSubCategories[categName][subCategPos].SubCategoryId;
                if (!_selectedAttrSubCats.Remove(subCategId))
                    _selectedAttrSubCats.Add(subCategId);
            }
            else
            {
                var subCategId = _bussinessSubCategories[categName][subCategPos].CategoryId;
                if (!_selectedBussSubCats.Remove(subCategId))
                    _selectedBussSubCats.Add(subCategId);
            }

            SetSelectedBaseCats();
            NotifyDataSetChanged();
        }
    }
}
