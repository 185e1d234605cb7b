// Stand-in for Mono.Android's Android.Widget views: text, buttons, images, layouts, scroll views and
// toasts, keeping the state the app and the host read back (text, checked state, image, children).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public partial class TextView
    {
        // Default text size: 14 sp on the stand-in screen.
        private float _textSize = 14f * Display.Default.ScaledDensity;
        private string _text = string.Empty;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        // Every set raises TextChanged, even when the text is the same.
        public string Text
        {
            get => _text;
            set
            {
                string old = _text;
                _text = value ?? string.Empty;
                OnTextChanged(old, _text);
            }
        }

        public string Hint { get; set; }
        public string Error { get; set; }
        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Left;
        public Typeface Typeface { get; set; }
        public TypefaceStyle TypefaceStyle { get; private set; }
        public TextUtils.TruncateAt Ellipsize { get; set; }
        public int MaxLines { get; private set; } = int.MaxValue;
        public int MinLines { get; private set; }
        public bool HorizontallyScrolling { get; private set; }
        public BufferType TextBufferType { get; private set; } = BufferType.Normal;

        // The colour given to SetTextColor; null while the style's colour is used.
        internal Color? TextColor { get; private set; }

        // Null until the view has been laid out, as on Android; the lines wrap at the width laid out.
        public new Android.Text.Layout Layout
        {
            // A new Layout is made on every read. Its lines wrap at a fixed count of characters,
            // each half the text size wide, while Android measures the glyphs with the text's
            // paint.
            get
            {
                int width = Width - PaddingLeft - PaddingRight;
                if (width <= 0)
                {
                    return null;
                }
                int charsPerLine = Math.Max(1, (int)(width / CharWidth));
                return new Android.Text.Layout(_text, MaxLines, Ellipsize, charsPerLine);
            }
        }

        private float CharWidth => _textSize * 0.5f;
        private float LineHeight => _textSize * 1.2f;

        public void SetText(string text, BufferType type)
        {
            TextBufferType = type;
            Text = text;
        }

        public void SetText(int resid)
        {
            Text = Context.GetString(resid);
        }

        public void SetTextColor(Color color)
        {
            TextColor = color;
        }

        public void SetTextSize(ComplexUnitType unit, float size)
        {
            // Only Sp is scaled here, and every other unit, Dip included, is taken as pixels.
            // Android converts each unit to pixels from the display metrics. For example,
            // SetTextSize(Dip, 10) gives 10 px here, but 10 times the density on Android.
            _textSize = unit == ComplexUnitType.Sp ? size * Display.Default.ScaledDensity : size;
        }

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            Typeface = tf;
            TypefaceStyle = style;
        }

        public void SetMaxLines(int maxLines)
        {
            MaxLines = maxLines;
        }

        public void SetLines(int lines)
        {
            MinLines = lines;
            MaxLines = lines;
        }

        public void SetHorizontallyScrolling(bool whether)
        {
            HorizontallyScrolling = whether;
        }

        // What the keyboard's action key does: raises EditorAction; true when a handler handled it.
        internal bool RaiseEditorAction(ImeAction actionId, KeyEvent keyEvent)
        {
            EventHandler<EditorActionEventArgs> handler = EditorAction;
            if (handler == null)
            {
                return false;
            }
            var args = new EditorActionEventArgs(false, actionId, keyEvent);
            handler(this, args);
            return args.Handled;
        }

        protected virtual void OnTextChanged(string before, string after)
        {
            TextChanged?.Invoke(this, new TextChangedEventArgs(after, 0, before.Length, after.Length));
        }

        // A line of characters of half the text size each, wrapped at the width offered.
        internal override void MeasureContent(int widthMeasureSpec, int heightMeasureSpec, out int width, out int height)
        {
            string shown = _text.Length > 0 ? _text : Hint ?? string.Empty;
            int lines = 0;
            float longest = 0;
            int available = View.MeasureSpec.GetMode(widthMeasureSpec) == MeasureSpecMode.Unspecified || HorizontallyScrolling
                ? int.MaxValue
                : View.MeasureSpec.GetSize(widthMeasureSpec) - PaddingLeft - PaddingRight;
            // Measuring uses the same fixed character width and a line height of 1.2 times the
            // text size, ignoring typeface and style. For example, take a text size of 20 px, an
            // exact width of 110 px and no padding. Then charsPerLine is 11, so a 25-character
            // paragraph takes 3 lines and measures 110 by 72 px.
            int charsPerLine = Math.Max(1, (int)Math.Min(int.MaxValue, available / CharWidth));
            foreach (string paragraph in shown.Split('\n'))
            {
                lines += Math.Max(1, (paragraph.Length + charsPerLine - 1) / charsPerLine);
                longest = Math.Max(longest, Math.Min(paragraph.Length, charsPerLine) * CharWidth);
            }
            lines = Math.Max(MinLines, Math.Min(lines, MaxLines));
            width = (int)Math.Ceiling(longest);
            height = (int)Math.Ceiling(lines * LineHeight);
        }

        // Java-style enum of how SetText keeps its text.
        public partial class BufferType
        {
            public static readonly BufferType Normal = new BufferType("NORMAL");
            public static readonly BufferType Spannable = new BufferType("SPANNABLE");

            private readonly string _name;

            private BufferType(string name)
            {
                _name = name;
            }

            public override string ToString()
            {
                return _name;
            }
        }

        public partial class EditorActionEventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e)
            {
                Handled = handled;
                ActionId = actionId;
                Event = e;
            }

            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public partial class EditText
    {
        public EditText(Context context) : base(context)
        {
            Focusable = true;
            FocusableInTouchMode = true;
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Focusable = true;
            FocusableInTouchMode = true;
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Focusable = true;
            FocusableInTouchMode = true;
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Focusable = true;
            FocusableInTouchMode = true;
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class Button
    {
        public Button(Context context) : base(context)
        {
            Clickable = true;
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Clickable = true;
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Clickable = true;
        }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class CompoundButton
    {
        private bool _checked;

        public CompoundButton(Context context) : base(context)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        // A change raises CheckedChange; setting the same state does nothing.
        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                {
                    return;
                }
                _checked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public virtual void Toggle()
        {
            Checked = !Checked;
        }

        // A click toggles the state before the click handlers run.
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public partial class CheckedChangeEventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public partial class CheckBox
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class RadioButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        // A radio button is only turned on by a click; when it is in a group of siblings in the same
        // parent that are radio buttons, they are turned off.
        public override void Toggle()
        {
            if (Checked)
            {
                return;
            }
            Checked = true;
            // Here any ViewGroup parent makes sibling radio buttons exclusive, and only through
            // Toggle; setting Checked directly leaves the siblings alone. On Android only a
            // RadioGroup parent unchecks the others, and it does so on any change of Checked.
            if (Parent is ViewGroup group)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    if (group.GetChildAt(i) is RadioButton other && other != this)
                    {
                        other.Checked = false;
                    }
                }
            }
        }
    }

    public partial class ImageView
    {
        private Drawable _drawable;
        private int _imageResourceId;

        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal Bitmap ImageBitmap { get; private set; }

        // A resource image is looked up when first read.
        public Drawable Drawable
        {
            get
            {
                if (_drawable == null && _imageResourceId != 0 && Context != null)
                {
                    _drawable = Context.Resources.GetDrawable(_imageResourceId);
                }
                return _drawable;
            }
        }

        public virtual void SetImageResource(int resId)
        {
            _imageResourceId = resId;
            ImageBitmap = null;
            _drawable = null;
        }

        public virtual void SetImageBitmap(Bitmap bm)
        {
            _imageResourceId = 0;
            ImageBitmap = bm;
            _drawable = bm == null ? null : new BitmapDrawable(Context?.Resources, bm);
        }

        public virtual void SetImageDrawable(Drawable drawable)
        {
            _imageResourceId = 0;
            ImageBitmap = (drawable as BitmapDrawable)?.Bitmap;
            _drawable = drawable;
        }

        /// <summary>
        /// The argument is ignored and nothing is stored, unlike Android, which keeps the scale
        /// type and redraws the image with it.
        /// </summary>
        public void SetScaleType(ScaleType scaleType)
        {
        }

        // Java-style enum of how the image fits the view.
        public partial class ScaleType
        {
            public static readonly ScaleType CenterCrop = new ScaleType("CENTER_CROP");

            private readonly string _name;

            private ScaleType(string name)
            {
                _name = name;
            }

            public override string ToString()
            {
                return _name;
            }
        }
    }

    public partial class ImageButton
    {
        public ImageButton(Context context) : base(context)
        {
            Clickable = true;
            Focusable = true;
        }

        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Clickable = true;
            Focusable = true;
        }

        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Clickable = true;
            Focusable = true;
        }

        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Clickable = true;
            Focusable = true;
        }

        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class LinearLayout
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Orientation Orientation { get; set; } = Orientation.Horizontal;
        public GravityFlags Gravity { get; private set; } = GravityFlags.Top | GravityFlags.Left;

        internal override bool? StacksVertically => Orientation == Orientation.Vertical;

        public void SetGravity(GravityFlags gravity)
        {
            Gravity = gravity;
        }

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
        {
            return Orientation == Orientation.Vertical
                ? new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                : new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        }

        public new partial class LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public LayoutParams(int width, int height, float weight) : base(width, height)
            {
                Weight = weight;
            }

            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }

            public float Weight { get; set; }
        }
    }

    public partial class RelativeLayout
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public partial class FrameLayout
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    // Scrolling moves ScrollX/ScrollY at once; nothing is animated.
    public partial class ScrollView
    {
        public ScrollView(Context context) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void SmoothScrollTo(int x, int y)
        {
            ScrollTo(x, y);
        }
    }

    public partial class HorizontalScrollView
    {
        public HorizontalScrollView(Context context) : base(context)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    // Every toast shown is kept, in order, so the host can print it.
    public partial class Toast
    {
        private static readonly List<string> _shown = new List<string>();

        private Toast(Context context, string text, ToastLength duration)
        {
            Context = context;
            Text = text;
            Duration = duration;
        }

        public Context Context { get; }
        public string Text { get; private set; }
        public ToastLength Duration { get; set; }

        // Takes the toasts shown since the last call, for a host that prints each once.
        public static List<string> TakeShown()
        {
            lock (_shown)
            {
                var taken = new List<string>(_shown);
                _shown.Clear();
                return taken;
            }
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(context, text, duration);
        }

        public static Toast MakeText(Context context, int resId, ToastLength duration)
        {
            return new Toast(context, context.GetString(resId), duration);
        }

        public void Show()
        {
            lock (_shown)
            {
                // Only the text is recorded; nothing is drawn and Duration has no effect. Android
                // shows the toast on screen for a short or long time.
                _shown.Add(Text);
            }
        }
    }
}
