// Stand-in for the Android support libraries' views: ViewPager and PagerAdapter (v4), DrawerLayout
// and GravityCompat (v4), RecyclerView with its adapter, view holders and LinearLayoutManager (v7).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.View
{
    using View = Android.Views.View;

    public partial class PagerAdapter
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        protected PagerAdapter()
        {
        }

        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // Heard by the pager showing this adapter.
        internal event EventHandler DataSetChanged;

        public abstract int Count { get; }

        public virtual int GetItemPosition(Java.Lang.Object @object)
        {
            return PositionUnchanged;
        }

        public virtual bool IsViewFromObject(View view, Java.Lang.Object @object)
        {
            // Android's PagerAdapter leaves this abstract; here it defaults to comparing the view
            // with the object by reference.
            return ReferenceEquals(view, @object);
        }

        public virtual void StartUpdate(ViewGroup container)
        {
        }

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            return InstantiateItem((View)container, position);
        }

        // The legacy form; an adapter overrides one of the two.
        public virtual Java.Lang.Object InstantiateItem(View container, int position)
        {
            throw new InvalidOperationException("Required method InstantiateItem was not overridden");
        }

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            DestroyItem((View)container, position, @object);
        }

        // The legacy form; the ViewGroup form hands on to it.
        public virtual void DestroyItem(View container, int position, Java.Lang.Object @object)
        {
        }

        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
        }

        public virtual void FinishUpdate(ViewGroup container)
        {
        }

        public virtual string GetPageTitle(int position)
        {
            return null;
        }

        public virtual void NotifyDataSetChanged()
        {
            DataSetChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    // Pages are made through the adapter for the current item and OffscreenPageLimit on each side; as
    // on Android this happens on the next pass of the main looper after the adapter is set.
    public partial class ViewPager
    {
        private readonly SortedDictionary<int, Java.Lang.Object> _pages = new SortedDictionary<int, Java.Lang.Object>();
        private PagerAdapter _adapter;
        private int _currentItem;
        private int _offscreenPageLimit = 1;
        private bool _populatePosted;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.DataSetChanged -= OnDataSetChanged;
                    _adapter.StartUpdate(this);
                    foreach (KeyValuePair<int, Java.Lang.Object> page in _pages.ToList())
                    {
                        _adapter.DestroyItem(this, page.Key, page.Value);
                    }
                    _adapter.FinishUpdate(this);
                    _pages.Clear();
                }
                _adapter = value;
                _currentItem = 0;
                if (_adapter != null)
                {
                    _adapter.DataSetChanged += OnDataSetChanged;
                    PostPopulate();
                }
            }
        }

        public int CurrentItem
        {
            get => _currentItem;
            set => SetCurrentItem(value, false);
        }

        public int OffscreenPageLimit
        {
            get => _offscreenPageLimit;
            set
            {
                _offscreenPageLimit = Math.Max(1, value);
                if (_adapter != null)
                {
                    PostPopulate();
                }
            }
        }

        // Moves to the page (clamped to the adapter's pages) and raises PageSelected when it changed.
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_adapter == null || _adapter.Count <= 0)
            {
                return;
            }
            // smoothScroll is ignored: the page changes at once with no scroll animation, where
            // Android may animate the move.
            item = Math.Max(0, Math.Min(item, _adapter.Count - 1));
            if (item == _currentItem && _pages.Count > 0)
            {
                return;
            }
            bool changed = item != _currentItem;
            _currentItem = item;
            Populate();
            if (changed)
            {
                PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            }
        }

        // The object the adapter made for a page that currently exists (null for other pages).
        internal Java.Lang.Object GetPageObject(int position)
        {
            return _pages.TryGetValue(position, out Java.Lang.Object page) ? page : null;
        }

        // Whether a child view belongs to the page on show.
        internal bool IsCurrentPageView(View child)
        {
            Java.Lang.Object current = GetPageObject(_currentItem);
            return current != null && _adapter.IsViewFromObject(child, current);
        }

        private void PostPopulate()
        {
            if (_populatePosted)
            {
                return;
            }
            _populatePosted = true;
            Post(() =>
            {
                _populatePosted = false;
                Populate();
            });
        }

        private void Populate()
        {
            if (_adapter == null)
            {
                return;
            }
            int count = _adapter.Count;
            int first = Math.Max(0, _currentItem - _offscreenPageLimit);
            int last = Math.Min(count - 1, _currentItem + _offscreenPageLimit);
            _adapter.StartUpdate(this);
            foreach (KeyValuePair<int, Java.Lang.Object> page in _pages.ToList())
            {
                if (page.Key < first || page.Key > last)
                {
                    _pages.Remove(page.Key);
                    _adapter.DestroyItem(this, page.Key, page.Value);
                }
            }
            for (int position = first; position <= last; position++)
            {
                if (!_pages.ContainsKey(position))
                {
                    _pages[position] = _adapter.InstantiateItem(this, position);
                }
            }
            if (_pages.TryGetValue(_currentItem, out Java.Lang.Object primary))
            {
                _adapter.SetPrimaryItem(this, _currentItem, primary);
            }
            _adapter.FinishUpdate(this);
        }

        // Pages whose object the adapter no longer places (PositionNone) are destroyed and made again.
        private void OnDataSetChanged(object sender, EventArgs e)
        {
            _adapter.StartUpdate(this);
            foreach (KeyValuePair<int, Java.Lang.Object> page in _pages.ToList())
            {
                int newPosition = _adapter.GetItemPosition(page.Value);
                if (newPosition == PagerAdapter.PositionNone || page.Key >= _adapter.Count)
                {
                    _pages.Remove(page.Key);
                    _adapter.DestroyItem(this, page.Key, page.Value);
                }
                else if (newPosition >= 0 && newPosition != page.Key)
                {
                    _pages.Remove(page.Key);
                    _pages[newPosition] = page.Value;
                }
            }
            _adapter.FinishUpdate(this);
            if (_adapter.Count > 0 && _currentItem >= _adapter.Count)
            {
                SetCurrentItem(_adapter.Count - 1, false);
            }
            else
            {
                Populate();
            }
        }

        public partial class PageSelectedEventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }
}

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    public partial class GravityCompat
    {
        public const int Start = 8388611;
        public const int End = 8388613;
    }

    // Keeps which drawers (by gravity) are open. By the layout convention the first child is the
    // content and the later children are the drawers.
    public partial class DrawerLayout
    {
        private readonly HashSet<int> _openDrawers = new HashSet<int>();

        public DrawerLayout(Context context) : base(context)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void OpenDrawer(int gravity)
        {
            // The gravity is stored as given, with no animation or drawer listener calls; Android
            // resolves Start and End to left or right by layout direction and throws when no
            // drawer has that gravity, so OpenDrawer(GravityCompat.Start) followed by IsDrawerOpen
            // with the left gravity gives false here but true in a left-to-right Android layout.
            _openDrawers.Add(gravity);
        }

        public void CloseDrawer(int gravity)
        {
            _openDrawers.Remove(gravity);
        }

        public bool IsDrawerOpen(int drawerGravity)
        {
            return _openDrawers.Contains(drawerGravity);
        }

        // Nothing slides here, so a drawer is visible exactly while it is open.
        public bool IsDrawerVisible(int drawerGravity)
        {
            return IsDrawerOpen(drawerGravity);
        }

        // Whether a child is on show: the content always, a drawer while any drawer is open.
        internal bool IsChildShown(View child)
        {
            int index = IndexOfChild(child);
            return index == 0 || (index > 0 && _openDrawers.Count > 0);
        }
    }
}

namespace Android.Support.V7.Widget
{
    using View = Android.Views.View;

    // Makes and binds one view holder per item, and keeps their views as its children.
    public partial class RecyclerView
    {
        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private Adapter _adapter;
        private LayoutManager _layoutManager;

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void SetLayoutManager(LayoutManager layout)
        {
            // Only stored; Android's RecyclerView hands measuring, laying out and scrolling of its
            // children to the layout manager.
            _layoutManager = layout;
        }

        public LayoutManager GetLayoutManager()
        {
            return _layoutManager;
        }

        public void SetAdapter(Adapter adapter)
        {
            if (_adapter != null)
            {
                _adapter.Changed -= OnAdapterChanged;
            }
            _adapter = adapter;
            if (_adapter != null)
            {
                _adapter.Changed += OnAdapterChanged;
            }
            // Every item gets its own holder at once, with no recycling and no layout manager
            // involved, whereas RecyclerView on Android makes holders only for visible items and
            // reuses them.
            Rebuild();
        }

        public Adapter GetAdapter()
        {
            return _adapter;
        }

        private void Rebuild()
        {
            RemoveAllViews();
            foreach (ViewHolder old in _holders)
            {
                old.Position = Adapter.NoPosition;
            }
            _holders.Clear();
            if (_adapter == null)
            {
                return;
            }
            int count = _adapter.ItemCount;
            for (int position = 0; position < count; position++)
            {
                ViewHolder holder = CreateHolder(position);
                _holders.Add(holder);
                AddView(holder.ItemView);
            }
        }

        private ViewHolder CreateHolder(int position)
        {
            int viewType = _adapter.GetItemViewType(position);
            ViewHolder holder = _adapter.OnCreateViewHolder(this, viewType);
            holder.ItemViewType = viewType;
            holder.Position = position;
            _adapter.OnBindViewHolder(holder, position);
            return holder;
        }

        // One item changed (position >= 0): it is bound again, or made again when its view type
        // changed; otherwise all items are made again.
        private void OnAdapterChanged(int position)
        {
            if (position < 0 || position >= _holders.Count || _adapter.ItemCount != _holders.Count)
            {
                Rebuild();
                return;
            }
            ViewHolder holder = _holders[position];
            if (holder.ItemViewType == _adapter.GetItemViewType(position))
            {
                _adapter.OnBindViewHolder(holder, position);
                return;
            }
            RemoveView(holder.ItemView);
            holder.Position = Adapter.NoPosition;
            ViewHolder replacement = CreateHolder(position);
            _holders[position] = replacement;
            AddView(replacement.ItemView, position);
        }

        public abstract partial class Adapter
        {
            public const int NoPosition = -1;

            protected Adapter()
            {
            }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            // Heard by the recycler view: the position changed, or -1 for the whole data set.
            internal event Action<int> Changed;

            public abstract int ItemCount { get; }

            public virtual int GetItemViewType(int position)
            {
                return 0;
            }

            public virtual long GetItemId(int position)
            {
                return NoPosition;
            }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public void NotifyItemChanged(int position)
            {
                // The recycler view applies the change to its holders at once, whereas Android's
                // RecyclerView defers it to its next layout pass.
                Changed?.Invoke(position);
            }

            public void NotifyDataSetChanged()
            {
                Changed?.Invoke(-1);
            }
        }

        public abstract partial class ViewHolder
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentNullException(nameof(itemView));
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            public View ItemView { get; }
            public int ItemViewType { get; internal set; }
            internal int Position { get; set; } = Adapter.NoPosition;
            public int AdapterPosition => Position;
            public int LayoutPosition => Position;
        }

        public partial class LayoutManager
        {
            public LayoutManager()
            {
            }

            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }
        }
    }

    public partial class LinearLayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Context = context;
            Orientation = orientation;
            ReverseLayout = reverseLayout;
        }

        public Context Context { get; }
        public int Orientation { get; set; }
        public bool ReverseLayout { get; set; }

        // The item scrolled to and its offset from the start edge (px).
        public int ScrollPosition { get; private set; }
        public int ScrollOffset { get; private set; }

        public void ScrollToPositionWithOffset(int position, int offset)
        {
            // Only records the values and nothing scrolls, where Android's LinearLayoutManager
            // lays the item out at that offset from the start edge.
            ScrollPosition = position;
            ScrollOffset = offset;
        }
    }
}
