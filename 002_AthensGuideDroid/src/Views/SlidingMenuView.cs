/*
 * Horizontal tab strip built on RecyclerView that shows either text labels or pairs of selected
 * and unselected icons, each item a third of the window wide. The adapter adds an empty padding
 * item at each end, so an adapter position is the page index plus one, and SlidingMenuView
 * converts between the two. A tap in the adapter reports the adapter position and moves the
 * highlight. The view turns that position back into a page index for ItemClicked and scrolls the
 * item into the middle third. SetItems must run before SetSelectedItem, because it creates the
 * adapter.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AthensGuide.Droid.Views
{
    public class SlidingMenuView : RecyclerView
    {
        /// <summary>
        /// Width of one item, a third of the window, also used as the scroll offset that puts an
        /// item in the middle slot.
        /// </summary>
        private int _itemWidth;

        public SlidingMenuView(Context context) : base(context)
        {

        }

        public SlidingMenuView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public event ItemClickedDelegate ItemClicked;
        public delegate void ItemClickedDelegate(int pos);

        public void SetItems(List<string> menuItems, int windowWidth)
        {
            SetupAdapter(windowWidth, menuItems, null, null);
        }

        public void SetItems(List<int> selectedMenuIcons, List<int> unselectedMenuIcons, int windowWidth)
        {
            SetupAdapter(windowWidth, null, selectedMenuIcons, unselectedMenuIcons);
        }

        /// <summary>
        /// Maps a page index to an adapter position (page 0 becomes position 1), moves the
        /// highlight, then raises ItemClicked and scrolls just as a tap would.
        /// </summary>
        public void SetSelectedItem(int pagePosition)
        {
            var pos = pagePosition + 1;
            ((AdapterSlidingMenu)GetAdapter()).SetSelectedItem(pos);
            OnItemClicked(pos);
        }

        private void SetupAdapter(int windowWidth, List<string> menuItems, List<int> selectedMenuIcons,
            List<int> unselectedIcons)
        {
            SetLayoutManager(new LinearLayoutManager(Context) {Orientation = LinearLayoutManager.Horizontal});
            // Example: a 1080-pixel window gives 360-pixel items, so three fit across.
            _itemWidth = (int) (windowWidth/3f);
            var itemHeight = (int) Context.Resources.GetDimension(Resource.Dimension.SlidingMenuItemHeight);
            var adapter = new AdapterSlidingMenu(_itemWidth, itemHeight, menuItems, selectedMenuIcons, unselectedIcons);
            SetAdapter(adapter);
            // Each SetItems call builds a new layout manager and adapter and subscribes to that
            // adapter.
            adapter.ItemClicked += OnItemClicked;
        }

        /// <summary>
        /// Scrolling with an offset of one item width leaves one slot free on the left, so with
        /// 360-pixel items the tab sits at 360–720, the middle third.
        /// </summary>
        private void OnItemClicked(int tabPosition)
        {
            // Removes the padding offset, so position 1 becomes page 0.
            var pos = tabPosition - 1;
            ItemClicked?.Invoke(pos);
            ((LinearLayoutManager) GetLayoutManager()).ScrollToPositionWithOffset(tabPosition, _itemWidth); //in the center)
        }

        #region AdapterSlidingMenu

        /// <summary>
        /// In text mode _menuItems is set and the icon lists are null; in icon mode it is the
        /// reverse, and both icon lists are read at the same index.
        /// </summary>
        public class AdapterSlidingMenu : Adapter
        {
            public class ViewHolder : RecyclerView.ViewHolder
            {
                public TextView TextView { get; set; }
                public ImageView ImageView { get; set; }

                public ViewHolder(TextView itemView) : base(itemView)
                {
                    TextView = itemView;
                }

                public ViewHolder(ImageView imageView) : base(imageView)
                {
                    ImageView = imageView;
                }
            }

            #region Member

            /// <summary>
            /// Padding items sit at position 0 and at the last position; every position between
            /// them is a real item.
            /// </summary>
            private const int VIEW_TYPE_PADDING = 1;
            private const int VIEW_TYPE_ITEM = 2;

            private readonly int _realItemsCount;
            private readonly List<string> _menuItems;
            private readonly List<int> _selectedItemIcons;
            private readonly List<int> _unselectedItemIcons;

            private readonly int _itemWidth;
            private readonly int _itemHeight;

            private readonly Color _defaultTextColor;
            private readonly Color _selectedTextColor;

            public event ItemClickedDelegate ItemClicked;

            /// <summary>
            /// Adapter position of the highlighted item; it starts at 1, the first real item.
            /// </summary>
            private int _selectedItemPos = 1;

            #endregion

            #region Constructor

            public AdapterSlidingMenu(int itemWidth, int itemHeight, List<string> menuItems, List<int> selectedIcons, List<int> unselectedIcons)
            {
                _itemWidth = itemWidth;
                _itemHeight = itemHeight;
                _menuItems = menuItems;
                _selectedItemIcons = selectedIcons;
                _unselectedItemIcons = unselectedIcons;
                // The real item count comes from the text list when there is one, otherwise from
                // the selected icons.
                _realItemsCount = _menuItems != null ? menuItems.Count : selectedIcons.Count;
                _defaultTextColor = Color.ParseColor("#91969f");
                _selectedTextColor = Color.Black;
            }

            #endregion

            #region Public Methods

            /// <summary>
            /// Both the old and the new position are rebound, so the old one goes back to the
            /// default color or its unselected icon.
            /// </summary>
            public void SetSelectedItem(int position)
            {
                var preSel = _selectedItemPos;
                _selectedItemPos = position;
                NotifyItemChanged(preSel); //invalidate to update background or tint color
                NotifyItemChanged(_selectedItemPos);
            }

            #endregion

            #region Adapter Methods

            /// <summary>
            /// Example: 4 items give 6 positions; 0 and 5 are padding, and 1–4 map to list indexes
            /// 0–3.
            /// </summary>
            public override int ItemCount => _realItemsCount + 2; //2 empty padding items to center the selected (first, last)

            public override int GetItemViewType(int position)
            {
                return position == 0 || position == (ItemCount - 1) ? VIEW_TYPE_PADDING : VIEW_TYPE_ITEM;
            }

            /// <summary>
            /// viewType is not checked, so padding positions get the same sized view, which stays
            /// empty because OnBindViewHolder skips them.
            /// </summary>
            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                if (_menuItems != null)
                {
                    var textView = new TextView(parent.Context)
                    {
                        LayoutParameters = new ViewGroup.LayoutParams(_itemWidth, _itemHeight),
                        Gravity = GravityFlags.Center
                    };
                    textView.Click += OnItemClick;
                    return new ViewHolder(textView);
                }
                var imageView = new ImageView(parent.Context)
                {
                    LayoutParameters = new ViewGroup.LayoutParams(_itemWidth, _itemHeight)
                };
                imageView.Click += OnItemClick;
                return new ViewHolder(imageView);
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var vh = holder as ViewHolder;
                if (vh == null)
                {
                    return;
                }

                // The Tag stores the adapter position that OnItemClick reads back.
                if (GetItemViewType(position) == VIEW_TYPE_ITEM)
                {
                    var isSelected = _selectedItemPos == position;
                    if (vh.TextView != null) //text mode
                    {
                        vh.TextView.Text = _menuItems[position - 1];
                        vh.TextView.SetTextColor(isSelected ? _selectedTextColor : _defaultTextColor);
                        vh.TextView.Tag = position;
                    }
                    else //icon mode
                    {
                        vh.ImageView.SetImageResource(isSelected
                            ? _selectedItemIcons[position - 1]
                            : _unselectedItemIcons[position - 1]);
                        vh.ImageView.Tag = position;
                    }
                }
            }

            /// <summary>
            /// Reads the adapter position from the Tag and reports it unchanged to ItemClicked. If
            /// a listener exists and a different item was tapped, it also moves the highlight.
            /// </summary>
            private void OnItemClick(object sender, EventArgs args)
            {
                var position = (int)(((View)sender).Tag);
                if (GetItemViewType(position) == VIEW_TYPE_ITEM && ItemClicked != null)
                {
                    ItemClicked(position); //do not look for real list index 
                    if (position != _selectedItemPos)
                    {
                        SetSelectedItem(position);
                    }
                }
            }

            #endregion
        }

        #endregion
    }
}
