// Stand-in for Mono.Android's Android.Views (views, view groups, inflater, window, touch and key events)
// plus Android.Views.Animations and Android.Views.InputMethods: plain state, no rendering.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.OS
{
    // The token a view's window is known by (View.WindowToken); Types.cs does not declare it.
    public partial interface IBinder
    {
    }
}

namespace Android.Views
{
    using Animation = Android.Views.Animations.Animation;

    public partial interface IViewParent
    {
    }

    public partial class View
    {
        public const int NoId = -1;

        private readonly Context _context;
        private ViewStates _visibility = ViewStates.Visible;
        private bool _clickable;
        private EventHandler _click;
        private IOnTouchListener _onTouchListener;
        private ViewTreeObserver _viewTreeObserver;
        private int _measuredWidth;
        private int _measuredHeight;
        private WindowTokenBinder _windowToken;

        public View(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// The attribute set and style arguments of this constructor and of the two after it are
        /// ignored, so id, padding, background and other XML attributes are never applied; Android
        /// reads them from attrs.
        /// </summary>
        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Context Context => _context;
        public int Id { get; set; } = NoId;
        public IViewParent Parent { get; internal set; }
        public Java.Lang.Object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool IsFocused { get; private set; }
        public bool LongClickable { get; set; }
        public float Alpha { get; set; } = 1f;
        public Drawable Background { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public int MinimumWidth { get; private set; }
        public int MinimumHeight { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public int ScrollX { get; set; }
        public int ScrollY { get; set; }
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public int MeasuredWidth => _measuredWidth;
        public int MeasuredHeight => _measuredHeight;
        public Animation Animation { get; private set; }

        // The resource id last given to SetBackgroundResource (0 when none).
        internal int BackgroundResourceId { get; private set; }

        public virtual ViewStates Visibility
        {
            get => _visibility;
            set => _visibility = value;
        }

        public bool Clickable
        {
            get => _clickable;
            set => _clickable = value;
        }

        public View RootView
        {
            get
            {
                View view = this;
                while (view.Parent is View parent)
                {
                    view = parent;
                }
                return view;
            }
        }

        public Android.OS.IBinder WindowToken
        {
            get
            {
                View root = RootView;
                return root._windowToken ??= new WindowTokenBinder();
            }
        }

        // One observer serves the whole tree, as a window's does.
        public ViewTreeObserver ViewTreeObserver => RootView._viewTreeObserver ??= new ViewTreeObserver();

        // Setting a click handler makes the view clickable, as setting a click listener does.
        public event EventHandler Click
        {
            add
            {
                _click += value;
                _clickable = true;
            }
            remove
            {
                _click -= value;
            }
        }

        public event EventHandler<TouchEventArgs> Touch;

        public virtual bool PerformClick()
        {
            EventHandler handler = _click;
            if (handler == null)
            {
                return false;
            }
            handler(this, EventArgs.Empty);
            return true;
        }

        public bool HasOnClickListeners => _click != null;

        public void SetOnTouchListener(IOnTouchListener listener)
        {
            _onTouchListener = listener;
        }

        // A Touch handler consumes the event unless it sets Handled to false; then the listener, then
        // OnTouchEvent (which clicks a clickable view on Up).
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            EventHandler<TouchEventArgs> touch = Touch;
            if (touch != null && Enabled)
            {
                var args = new TouchEventArgs(true, e);
                touch(this, args);
                if (args.Handled)
                {
                    return true;
                }
            }
            if (_onTouchListener != null && Enabled && _onTouchListener.OnTouch(this, e))
            {
                return true;
            }
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            // A disabled clickable view returns false here. Android's onTouchEvent still consumes
            // the event (returns true) for a disabled clickable view and just does not click.
            if (!Enabled || !(Clickable || LongClickable))
            {
                return false;
            }
            if (e.Action == MotionEventActions.Up)
            {
                PerformClick();
            }
            return true;
        }

        public View FindViewById(int id)
        {
            if (id == NoId)
            {
                return null;
            }
            return FindViewTraversal(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        internal virtual View FindViewTraversal(int id)
        {
            return id == Id ? this : null;
        }

        public static View Inflate(Context context, int resource, ViewGroup root)
        {
            return LayoutInflater.From(context).Inflate(resource, root);
        }

        public bool Post(Action action)
        {
            return new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(action);
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            return new Android.OS.Handler(Android.OS.Looper.MainLooper).PostDelayed(action, delayMillis);
        }

        public void SetBackgroundColor(Color color)
        {
            BackgroundResourceId = 0;
            Background = new ColorDrawable(color);
        }

        public void SetBackgroundResource(int resid)
        {
            BackgroundResourceId = resid;
            Background = resid != 0 && _context != null ? _context.Resources.GetDrawable(resid) : null;
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void SetMinimumWidth(int minWidth)
        {
            MinimumWidth = minWidth;
        }

        public void ScrollTo(int x, int y)
        {
            ScrollX = x;
            ScrollY = y;
        }

        /// <summary>
        /// Focus is not moved here: any view focused before keeps IsFocused true. Android moves
        /// focus within the window, so the previously focused view loses it, and it also refuses a
        /// view that is not visible.
        /// </summary>
        public bool RequestFocus()
        {
            if (!Focusable && !FocusableInTouchMode)
            {
                return false;
            }
            IsFocused = true;
            return true;
        }

        public virtual void ClearFocus()
        {
            IsFocused = false;
        }

        public ViewPropertyAnimator Animate()
        {
            return new ViewPropertyAnimator(this);
        }

        // The animation counts as running at once and ends on the main looper after its duration.
        public void StartAnimation(Animation animation)
        {
            Animation = animation;
            animation.MarkStarted();
            PostDelayed(() =>
            {
                if (Animation == animation)
                {
                    Animation = null;
                }
                animation.End();
            }, animation.Duration);
        }

        /// <summary>
        /// Only view offsets and parent scrolls are summed. Android also adds the window's own
        /// position on screen and any view translations.
        /// </summary>
        public void GetLocationOnScreen(int[] location)
        {
            int x = 0;
            int y = 0;
            View view = this;
            while (view != null)
            {
                x += view.Left;
                y += view.Top;
                var parent = view.Parent as View;
                if (parent != null)
                {
                    x -= parent.ScrollX;
                    y -= parent.ScrollY;
                }
                view = parent;
            }
            location[0] = x;
            location[1] = y;
        }

        /// <summary>
        /// The frame is always the whole display. Android excludes the areas covered by system bars
        /// and by a shown soft keyboard.
        /// </summary>
        public void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            Display display = Display.Default;
            outRect.Left = 0;
            outRect.Top = 0;
            outRect.Right = display.Width;
            outRect.Bottom = display.Height;
        }

        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        /// <summary>
        /// For an AtMost spec, Android's default View.onMeasure takes the full spec size. Here a
        /// plain View measures to its padding or minimum size, capped by the spec.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            MeasureContent(widthMeasureSpec, heightMeasureSpec, out int width, out int height);
            SetMeasuredDimension(
                ResolveSize(Math.Max(width + PaddingLeft + PaddingRight, MinimumWidth), widthMeasureSpec),
                ResolveSize(Math.Max(height + PaddingTop + PaddingBottom, MinimumHeight), heightMeasureSpec));
        }

        // The size the content wants, padding excluded; views without content want nothing.
        internal virtual void MeasureContent(int widthMeasureSpec, int heightMeasureSpec, out int width, out int height)
        {
            width = 0;
            height = 0;
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            _measuredWidth = measuredWidth;
            _measuredHeight = measuredHeight;
        }

        public static int ResolveSize(int size, int measureSpec)
        {
            int specSize = MeasureSpec.GetSize(measureSpec);
            switch (MeasureSpec.GetMode(measureSpec))
            {
                case MeasureSpecMode.Exactly:
                    return specSize;
                case MeasureSpecMode.AtMost:
                    return Math.Min(size, specSize);
                default:
                    return size;
            }
        }

        public void Layout(int l, int t, int r, int b)
        {
            bool changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
        }

        /// <summary>
        /// Only OnDraw runs, so no background is painted and no children are drawn. Android's draw
        /// does both.
        /// </summary>
        public virtual void Draw(Canvas canvas)
        {
            OnDraw(canvas);
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        public partial interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public static partial class MeasureSpec
        {
            private const int ModeMask = unchecked((int)0xC0000000);

            public static int MakeMeasureSpec(int size, MeasureSpecMode mode)
            {
                return (size & ~ModeMask) | ((int)mode & ModeMask);
            }

            public static MeasureSpecMode GetMode(int measureSpec)
            {
                return (MeasureSpecMode)(measureSpec & ModeMask);
            }

            public static int GetSize(int measureSpec)
            {
                return measureSpec & ~ModeMask;
            }
        }

        public partial class TouchEventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        private sealed class WindowTokenBinder : Java.Lang.Object, Android.OS.IBinder
        {
        }
    }

    public partial class ViewGroup : IViewParent
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int ChildCount => _children.Count;
        public Android.Animation.LayoutTransition LayoutTransition { get; set; }

        public View GetChildAt(int index)
        {
            return index >= 0 && index < _children.Count ? _children[index] : null;
        }

        public int IndexOfChild(View child)
        {
            return _children.IndexOf(child);
        }

        public void AddView(View child)
        {
            AddView(child, -1);
        }

        public void AddView(View child, int index)
        {
            AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        }

        public void AddView(View child, LayoutParams @params)
        {
            AddView(child, -1, @params);
        }

        /// <summary>
        /// Android throws Java.Lang.IllegalStateException for a child that already has a parent,
        /// where this throws InvalidOperationException. Android also throws
        /// IndexOutOfBoundsException for an index past ChildCount; here such a child is appended.
        /// </summary>
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child == null)
            {
                throw new ArgumentNullException(nameof(child));
            }
            if (child.Parent != null)
            {
                throw new InvalidOperationException("The specified child already has a parent. You must call RemoveView() on the child's parent first.");
            }
            child.LayoutParameters = @params;
            child.Parent = this;
            if (index < 0 || index > _children.Count)
            {
                _children.Add(child);
            }
            else
            {
                _children.Insert(index, child);
            }
        }

        public virtual void RemoveView(View view)
        {
            int index = _children.IndexOf(view);
            if (index >= 0)
            {
                RemoveViewAt(index);
            }
        }

        public virtual void RemoveViewAt(int index)
        {
            View child = _children[index];
            _children.RemoveAt(index);
            child.Parent = null;
        }

        public virtual void RemoveViews(int start, int count)
        {
            for (int i = 0; i < count; i++)
            {
                RemoveViewAt(start);
            }
        }

        public virtual void RemoveAllViews()
        {
            while (_children.Count > 0)
            {
                RemoveViewAt(_children.Count - 1);
            }
        }

        protected virtual LayoutParams GenerateDefaultLayoutParams()
        {
            return new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        }

        internal override View FindViewTraversal(int id)
        {
            if (id == Id)
            {
                return this;
            }
            foreach (View child in _children.ToArray())
            {
                View found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // Children are measured against this group's specs; the group wants the largest child, or the
        // sum along the stacking direction for a stacking group.
        internal override void MeasureContent(int widthMeasureSpec, int heightMeasureSpec, out int width, out int height)
        {
            width = 0;
            height = 0;
            bool? vertical = StacksVertically;
            foreach (View child in _children)
            {
                if (child.Visibility == ViewStates.Gone)
                {
                    continue;
                }
                LayoutParams lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
                child.Measure(
                    GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight, lp.Width),
                    GetChildMeasureSpec(heightMeasureSpec, PaddingTop + PaddingBottom, lp.Height));
                int childWidth = child.MeasuredWidth + MarginsOf(lp, true);
                int childHeight = child.MeasuredHeight + MarginsOf(lp, false);
                if (vertical == true)
                {
                    width = Math.Max(width, childWidth);
                    height += childHeight;
                }
                else if (vertical == false)
                {
                    width += childWidth;
                    height = Math.Max(height, childHeight);
                }
                else
                {
                    width = Math.Max(width, childWidth);
                    height = Math.Max(height, childHeight);
                }
            }
        }

        // null: children overlap; true/false: children are stacked top to bottom / left to right.
        internal virtual bool? StacksVertically => null;

        /// <summary>
        /// In Android, ViewGroup is abstract and onLayout must be overridden. Here children are
        /// placed one after another from the padding corner, with margins added and any gravity
        /// ignored.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            bool? vertical = StacksVertically;
            int x = PaddingLeft;
            int y = PaddingTop;
            foreach (View child in _children)
            {
                if (child.Visibility == ViewStates.Gone)
                {
                    continue;
                }
                var margins = child.LayoutParameters as MarginLayoutParams;
                int left = x + (margins?.LeftMargin ?? 0);
                int top = y + (margins?.TopMargin ?? 0);
                child.Layout(left, top, left + child.MeasuredWidth, top + child.MeasuredHeight);
                if (vertical == true)
                {
                    y = child.Bottom + (margins?.BottomMargin ?? 0);
                }
                else if (vertical == false)
                {
                    x = child.Right + (margins?.RightMargin ?? 0);
                }
            }
        }

        private static int MarginsOf(LayoutParams lp, bool horizontal)
        {
            if (lp is MarginLayoutParams m)
            {
                return horizontal ? m.LeftMargin + m.RightMargin : m.TopMargin + m.BottomMargin;
            }
            return 0;
        }

        public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
        {
            MeasureSpecMode mode = MeasureSpec.GetMode(spec);
            int size = Math.Max(0, MeasureSpec.GetSize(spec) - padding);
            if (childDimension >= 0)
            {
                return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
            }
            if (mode == MeasureSpecMode.Unspecified)
            {
                return MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            }
            if (childDimension == LayoutParams.MatchParent)
            {
                return MeasureSpec.MakeMeasureSpec(size, mode);
            }
            return MeasureSpec.MakeMeasureSpec(size, MeasureSpecMode.AtMost);
        }

        public partial class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height)
            {
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public partial class MarginLayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m)
                {
                    SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
                }
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    public partial class LayoutInflater
    {
        // Set by the host runtime that reads Resources/layout/*.xml: (context, layout id, root,
        // attach to root) -> the inflated view (the root when attached).
        public static Func<Context, int, ViewGroup, bool, View> InflateHandler;

        public LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        /// <summary>
        /// Layouts come only from InflateHandler, and without one every inflation throws. Android
        /// reads the compiled layout resource itself.
        /// </summary>
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            Func<Context, int, ViewGroup, bool, View> handler = InflateHandler;
            if (handler == null)
            {
                throw new InvalidOperationException("no layout inflater");
            }
            return handler(Context, resource, root, attachToRoot);
        }
    }

    public partial class MotionEvent
    {
        private float _x;
        private float _y;

        private MotionEvent()
        {
        }

        public MotionEventActions Action { get; private set; }
        public long DownTime { get; private set; }
        public long EventTime { get; private set; }
        public float RawX { get; private set; }
        public float RawY { get; private set; }

        public float GetX()
        {
            return _x;
        }

        public float GetY()
        {
            return _y;
        }

        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            return new MotionEvent
            {
                DownTime = downTime,
                EventTime = eventTime,
                Action = action,
                _x = x,
                _y = y,
                RawX = x,
                RawY = y
            };
        }
    }

    public partial class KeyEvent
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public partial class GestureDetector
    {
        // A down followed by an up this far away (px) is a fling; a shorter one is a tap.
        private const float FlingDistance = 50f;

        private readonly IOnGestureListener _listener;
        private MotionEvent _down;

        public GestureDetector(IOnGestureListener listener)
        {
            _listener = listener;
        }

        public GestureDetector(Context context, IOnGestureListener listener) : this(listener)
        {
        }

        /// <summary>
        /// Move events are ignored, so OnScroll, OnLongPress and OnShowPress are never called. A
        /// fling is chosen by distance alone, with the average velocity over the gesture. Android
        /// calls all of these, uses touch slop, and decides flings by a minimum velocity taken from
        /// a VelocityTracker.
        /// </summary>
        public bool OnTouchEvent(MotionEvent e)
        {
            if (e == null)
            {
                return false;
            }
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    _down = e;
                    return _listener.OnDown(e);
                case MotionEventActions.Up:
                    MotionEvent down = _down;
                    _down = null;
                    if (down == null)
                    {
                        return false;
                    }
                    float dx = e.GetX() - down.GetX();
                    float dy = e.GetY() - down.GetY();
                    if (Math.Sqrt(dx * dx + dy * dy) < FlingDistance)
                    {
                        return _listener.OnSingleTapUp(e);
                    }
                    // Velocities in px per second over the gesture's time (at least 1 ms).
                    float seconds = Math.Max(1, e.EventTime - down.EventTime) / 1000f;
                    return _listener.OnFling(down, e, dx / seconds, dy / seconds);
                default:
                    return false;
            }
        }

        public partial interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
    }

    public partial interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    // The window manager of every window: it knows the one display.
    internal sealed class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay => Display.Default;
    }

    // The one screen: its size and density are those of the system resources' display metrics.
    public partial class Display
    {
        public static Display Default { get; } = new Display();

        private static DisplayMetrics Metrics => Android.Content.Res.Resources.System.DisplayMetrics;

        public int Width => Metrics.WidthPixels;
        public int Height => Metrics.HeightPixels;
        internal float ScaledDensity => Metrics.ScaledDensity;

        public void GetSize(Point outSize)
        {
            outSize.X = Width;
            outSize.Y = Height;
        }
    }

    public partial class Window
    {
        private Android.Widget.FrameLayout _decorView;

        public Window(Context context)
        {
            Context = context;
        }

        public Window() : this(null)
        {
        }

        public Context Context { get; }
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public IWindowManager WindowManager { get; } = new WindowManagerImpl();
        public int BackgroundDrawableResourceId { get; private set; }

        public View DecorView => _decorView ??= new Android.Widget.FrameLayout(Context);

        public void SetContentView(View view)
        {
            var decor = (ViewGroup)DecorView;
            decor.RemoveAllViews();
            decor.AddView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        public void SetLayout(int width, int height)
        {
            Attributes.Width = width;
            Attributes.Height = height;
        }

        public void SetGravity(GravityFlags gravity)
        {
            Attributes.Gravity = gravity;
        }

        public void SetBackgroundDrawableResource(int resId)
        {
            BackgroundDrawableResourceId = resId;
        }
    }

    public partial class WindowManagerLayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }

        public int X { get; set; }
        public int Y { get; set; }
        public GravityFlags Gravity { get; set; }

        /// <summary>
        /// Only these five fields are copied and the result is always 0. Android's copyFrom also
        /// copies flags, type and other fields, and returns a bitmask of the fields that changed.
        /// </summary>
        public int CopyFrom(WindowManagerLayoutParams o)
        {
            Width = o.Width;
            Height = o.Height;
            X = o.X;
            Y = o.Y;
            Gravity = o.Gravity;
            return 0;
        }
    }

    // Applies each property at once (no frames are drawn); the duration is kept.
    public partial class ViewPropertyAnimator
    {
        private readonly View _view;

        internal ViewPropertyAnimator(View view)
        {
            _view = view;
        }

        public long Duration { get; private set; }

        public ViewPropertyAnimator Alpha(float value)
        {
            _view.Alpha = value;
            return this;
        }

        public ViewPropertyAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }
    }

    // The host calls DispatchOnGlobalLayout after it has laid a screen out.
    public partial class ViewTreeObserver
    {
        public event EventHandler GlobalLayout;

        public void DispatchOnGlobalLayout()
        {
            GlobalLayout?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Android.Views.Animations
{
    public partial class Animation
    {
        protected Animation()
        {
        }

        public long Duration { get; set; }
        public bool HasStarted { get; private set; }
        public bool HasEnded { get; private set; }

        // The anim resource the animation was loaded from (0 when built in code).
        internal int ResourceId { get; set; }

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        internal void MarkStarted()
        {
            HasStarted = true;
            HasEnded = false;
        }

        internal void End()
        {
            if (HasEnded)
            {
                return;
            }
            HasEnded = true;
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        }

        public partial class AnimationEndEventArgs
        {
            public AnimationEndEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }
    }

    public partial class AnimationUtils
    {
        /// <summary>
        /// The context is ignored and no anim resource is read, so Duration stays 0 and
        /// StartAnimation ends the animation on the next main-looper turn. Android loads the XML
        /// animation, including its duration.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id)
        {
            return new LoadedAnimation { ResourceId = id };
        }

        private sealed class LoadedAnimation : Animation
        {
        }
    }
}

namespace Android.Views.InputMethods
{
    using Android.OS;

    // Keeps which view the soft keyboard was last shown for.
    public partial class InputMethodManager
    {
        public InputMethodManager()
        {
        }

        public View ShownFor { get; private set; }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            ShownFor = view;
            return true;
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            bool wasShown = ShownFor != null && ShownFor.WindowToken == windowToken;
            if (wasShown)
            {
                ShownFor = null;
            }
            return wasShown;
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, int flags)
        {
            return HideSoftInputFromWindow(windowToken, (HideSoftInputFlags)flags);
        }
    }
}
