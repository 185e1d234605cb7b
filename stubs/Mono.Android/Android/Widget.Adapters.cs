// Stand-in for Mono.Android's Android.Widget adapters and adapter views (list, grid, expandable list,
// spinner): the views hold their adapter and selection; item views are made by asking the adapter.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    // What every adapter answers; the host asks it for the items and their views.
    public partial interface IAdapter
    {
        int Count { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        int ViewTypeCount { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public partial interface IListAdapter : IAdapter
    {
    }

    public partial interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    public partial interface IExpandableListAdapter
    {
        int GroupCount { get; }
        bool HasStableIds { get; }
        int GetChildrenCount(int groupPosition);
        Java.Lang.Object GetGroup(int groupPosition);
        Java.Lang.Object GetChild(int groupPosition, int childPosition);
        long GetGroupId(int groupPosition);
        long GetChildId(int groupPosition, int childPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        bool IsChildSelectable(int groupPosition, int childPosition);
    }

    public partial class BaseAdapter
    {
        protected BaseAdapter()
        {
        }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Heard by the adapter views showing this adapter.
        internal event EventHandler DataSetChanged;

        public abstract int Count { get; }
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual int ViewTypeCount => 1;

        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public virtual int GetItemViewType(int position)
        {
            return 0;
        }

        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetView(position, convertView, parent);
        }

        public virtual void NotifyDataSetChanged()
        {
            DataSetChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public partial class BaseAdapter<T>
    {
        protected BaseAdapter()
        {
        }

        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract T this[int position] { get; }

        // The item when it is a host object or a value the host can box; null for other items.
        public override Java.Lang.Object GetItem(int position)
        {
            object item = this[position];
            switch (item)
            {
                case Java.Lang.Object javaObject:
                    return javaObject;
                case string text:
                    return text;
                case int number:
                    return number;
                case bool flag:
                    return flag;
                default:
                    return null;
            }
        }
    }

    public partial class BaseExpandableListAdapter
    {
        protected BaseExpandableListAdapter()
        {
        }

        protected BaseExpandableListAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Heard by the expandable list showing this adapter.
        internal event EventHandler DataSetChanged;

        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);

        public virtual bool IsEmpty => GroupCount == 0;

        public virtual void NotifyDataSetChanged()
        {
            DataSetChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public partial class AdapterView
    {
        public const int InvalidPosition = -1;

        private int _selectedItemPosition = InvalidPosition;

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        // The adapter, whatever its interface (the typed Adapter property is on AdapterView<T>).
        public abstract IAdapter RawAdapter { get; }

        public int Count => RawAdapter?.Count ?? 0;
        public View EmptyView { get; set; }
        public int SelectedItemPosition => _selectedItemPosition;
        public long SelectedItemId => _selectedItemPosition >= 0 && RawAdapter != null ? RawAdapter.GetItemId(_selectedItemPosition) : long.MinValue;

        public Java.Lang.Object GetItemAtPosition(int position)
        {
            return RawAdapter == null || position < 0 ? null : RawAdapter.GetItem(position);
        }

        public long GetItemIdAtPosition(int position)
        {
            return RawAdapter == null || position < 0 ? long.MinValue : RawAdapter.GetItemId(position);
        }

        // Raises ItemClick; true when someone handles item clicks.
        public virtual bool PerformItemClick(View view, int position, long id)
        {
            EventHandler<ItemClickEventArgs> handler = ItemClick;
            if (handler == null)
            {
                return false;
            }
            handler(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        public virtual void SetSelection(int position)
        {
            SetSelectionInternal(position);
        }

        // A change to a selected position raises ItemSelected.
        internal void SetSelectionInternal(int position)
        {
            if (position == _selectedItemPosition)
            {
                return;
            }
            _selectedItemPosition = position;
            // Moving the selection to InvalidPosition raises no event here, while Android tells
            // the listener that nothing is selected.
            if (position >= 0)
            {
                // ItemSelected is raised at once and with a null view, while Android posts the
                // callback until after layout and passes the selected item's view.
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, GetItemIdAtPosition(position)));
            }
        }

        // The selection is kept while it stays within the adapter's items.
        internal virtual void OnAdapterChanged()
        {
            if (_selectedItemPosition >= Count)
            {
                SetSelectionInternal(Count > 0 ? Count - 1 : InvalidPosition);
            }
        }

        public partial class ItemClickEventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public partial class ItemLongClickEventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id)
            {
                Handled = handled;
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public bool Handled { get; set; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public partial class ItemSelectedEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public partial class AdapterView<T> where T : class, IAdapter
    {
        private T _adapter;

        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override IAdapter RawAdapter => _adapter;

        public virtual T Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter is BaseAdapter oldAdapter)
                {
                    oldAdapter.DataSetChanged -= OnDataSetChanged;
                }
                _adapter = value;
                if (_adapter is BaseAdapter newAdapter)
                {
                    newAdapter.DataSetChanged += OnDataSetChanged;
                }
                OnAdapterChanged();
            }
        }

        private void OnDataSetChanged(object sender, EventArgs e)
        {
            OnAdapterChanged();
        }
    }

    public partial class ListView
    {
        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public ListView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Drawable Divider { get; set; }
        public int DividerHeight { get; set; }

        // The first item shown (the list's scroll position, in items).
        public int FirstVisiblePosition { get; private set; }

        // Scrolls the list to the item; a list in touch mode selects nothing.
        public override void SetSelection(int position)
        {
            // Only the first visible position changes here. The value is not clamped to the item
            // count, and no layout or scrolling happens. Android scrolls the list and, outside
            // touch mode, also selects the item.
            FirstVisiblePosition = Math.Max(0, position);
        }

        public void SetSelectionAfterHeaderView()
        {
            SetSelection(0);
        }
    }

    public partial class GridView
    {
        public GridView(Context context) : base(context)
        {
        }

        public GridView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public GridView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public GridView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected GridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    // Groups start collapsed; the host expands a group before it shows or taps its children.
    public partial class ExpandableListView
    {
        private readonly HashSet<int> _expandedGroups = new HashSet<int>();
        private IExpandableListAdapter _expandableListAdapter;

        public ExpandableListView(Context context) : base(context)
        {
        }

        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ExpandableListView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public ExpandableListView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ExpandableListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public IExpandableListAdapter ExpandableListAdapter => _expandableListAdapter;
        public Drawable GroupIndicator { get; private set; }

        public void SetAdapter(IExpandableListAdapter adapter)
        {
            if (_expandableListAdapter is BaseExpandableListAdapter oldAdapter)
            {
                oldAdapter.DataSetChanged -= OnExpandableDataSetChanged;
            }
            _expandableListAdapter = adapter;
            _expandedGroups.Clear();
            if (adapter is BaseExpandableListAdapter newAdapter)
            {
                newAdapter.DataSetChanged += OnExpandableDataSetChanged;
            }
        }

        public void SetGroupIndicator(Drawable groupIndicator)
        {
            GroupIndicator = groupIndicator;
        }

        /// <summary>
        /// Unlike Android, expanding or collapsing a group here only edits the set of expanded
        /// groups. No expand or collapse listener is told, and the list is not laid out again.
        /// </summary>
        public bool ExpandGroup(int groupPos)
        {
            return _expandedGroups.Add(groupPos);
        }

        public bool CollapseGroup(int groupPos)
        {
            return _expandedGroups.Remove(groupPos);
        }

        public bool IsGroupExpanded(int groupPosition)
        {
            return _expandedGroups.Contains(groupPosition);
        }

        // Groups that no longer exist are forgotten.
        private void OnExpandableDataSetChanged(object sender, EventArgs e)
        {
            int count = _expandableListAdapter?.GroupCount ?? 0;
            _expandedGroups.RemoveWhere(g => g >= count);
        }
    }

    // Choosing an item is SetSelection, which raises ItemSelected when the position changes.
    public partial class Spinner
    {
        public Spinner(Context context) : base(context)
        {
        }

        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // A spinner with items always has one selected: the first, until another is chosen.
        internal override void OnAdapterChanged()
        {
            if (SelectedItemPosition == InvalidPosition && Count > 0)
            {
                SetSelectionInternal(0);
                return;
            }
            base.OnAdapterChanged();
        }
    }
}
