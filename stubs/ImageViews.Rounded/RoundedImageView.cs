// Stand-in for the RoundedImageView library: an ImageView that keeps its rounding settings (corner
// radius, oval, tile modes) and shows a bitmap through a RoundedDrawable; nothing is drawn here.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Widget;

namespace ImageViews.Rounded
{
    public class RoundedImageView : ImageView
    {
        public RoundedImageView(Context context)
            : base(context)
        {
        }

        public RoundedImageView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public RoundedImageView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        public float CornerRadius { get; set; }

        public bool IsOval { get; set; }

        public bool MutatesBackground { get; set; }

        public Shader.TileMode TileModeX { get; set; } = Shader.TileMode.Clamp;

        public Shader.TileMode TileModeY { get; set; } = Shader.TileMode.Clamp;

        // A bitmap is shown wrapped in a RoundedDrawable, which is what Drawable then returns.
        public override void SetImageBitmap(Bitmap bm)
        {
            if (bm == null)
            {
                base.SetImageBitmap(null);
            }
            else
            {
                base.SetImageDrawable(new RoundedDrawable(Context?.Resources, bm));
            }
        }
    }

    // The drawable a RoundedImageView shows its bitmap through. A BitmapDrawable here, so the host still
    // sees which bitmap the view shows.
    public class RoundedDrawable : BitmapDrawable
    {
        public RoundedDrawable(Resources res, Bitmap bitmap)
            : base(res, bitmap)
        {
            SourceBitmap = bitmap;
        }

        public Bitmap SourceBitmap { get; }
    }
}
