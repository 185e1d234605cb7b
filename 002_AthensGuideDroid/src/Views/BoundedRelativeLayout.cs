/*
 * Caps the width this RelativeLayout measures itself at. A maximum width is read from layout
 * attributes, and when it is smaller than the width the parent offers, it replaces that width
 * before normal measuring runs; the parent's measure mode is kept.
 */
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AthensGuide.Droid.Views
{
    public class BoundedRelativeLayout : RelativeLayout
    {
        private readonly int _maxWidth;

        public BoundedRelativeLayout(Context context) : base(context)
        {
            // Zero turns the cap off in OnMeasure, so an instance created in code is never
            // bounded.
            _maxWidth = 0;
        }

        public BoundedRelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            TypedArray a = context.ObtainStyledAttributes(attrs, Resource.Styleable.BoundedView);
            // Index 0 is the first attribute of the BoundedView styleable; if that attribute is
            // not set, int.MaxValue means the cap can never apply.
            _maxWidth = a.GetDimensionPixelSize(0, int.MaxValue);
            a.Recycle();
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int calculatedWidth = MeasureSpec.GetSize(widthMeasureSpec);
            // Example: a cap of 600 with an offered width of 1080 measures at 600, while an
            // offered width of 400 is left as it is.
            if (_maxWidth > 0 && _maxWidth < calculatedWidth)
            {
                MeasureSpecMode widthMeasureSpecMode = MeasureSpec.GetMode(widthMeasureSpec);
                widthMeasureSpec = MeasureSpec.MakeMeasureSpec(_maxWidth, widthMeasureSpecMode);
            }

            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }
    }
}
