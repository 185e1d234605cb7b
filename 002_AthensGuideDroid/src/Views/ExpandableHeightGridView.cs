using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AthensGuide.Droid.Views
{
	/// <summary>
	/// GridView that, while IsExpanded is true, measures tall enough to show all items and pins
	/// that height into its layout params so it can sit inside a scrolling parent.
	/// </summary>
	public class ExpandableHeightGridView : GridView
	{
		#region Constructors
		protected ExpandableHeightGridView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
			this.IsExpanded = true;
		}

		public ExpandableHeightGridView(Context context) : base(context)
		{
			this.IsExpanded = true;
		}

		public ExpandableHeightGridView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			this.IsExpanded = true;
		}

		public ExpandableHeightGridView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			this.IsExpanded = true;
		}

		public ExpandableHeightGridView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			this.IsExpanded = true;
		}
		#endregion

		public bool IsExpanded { get; set; }

		/// <summary>
		/// Computed on the first expanded measure and reused afterwards, even if the width spec
		/// changes later.
		/// </summary>
		private int? _expandSpec;

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			if (this.IsExpanded)
			{
				if(!_expandSpec.HasValue)
                {
                    _expandSpec = CreateMeasureSpec(widthMeasureSpec);
                }

				// HACK! TAKE THAT ANDROID!
				base.OnMeasure(widthMeasureSpec, _expandSpec.Value);

				// Set list height.
				var localLayoutParams = this.LayoutParameters;
				// Writing the height back makes the parent reserve the full height rather than a
				// scrollable window.
				localLayoutParams.Height = this.MeasuredHeight;
				this.LayoutParameters = localLayoutParams;
			}
			else
			{
				base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
			}
		}

		/// <summary>
		/// # Source: http://developer.android.com/reference/android/view/View.MeasureSpec.html #
		/// Measure specifications are used to tell a ViewGroup offers its parent how large one of its children wants to be with regards to width and height.
		/// 
		/// MeasureSpec encapsulates the layout requirements passed from parent to child. 
		/// Each MeasureSpec represents a requirement for either the width or the height. A MeasureSpec is comprised of a size and a mode.
		/// 
		/// A MeasureSpec can be in one of three modes:
		/// UNSPECIFIED: This is used by a parent to determine the desired dimension of a child view. 
		/// For example, a LinearLayout may call measure() on its child with the height set to UNSPECIFIED and a width of EXACTLY 240 to find out how tall the child view wants to be give a width of 240 pixels.
		/// EXACTLY: This is used by the parent to impose a definite exact size on its children.
		/// The child will be passed an additional int containing the size in pixels of this dimension the child is supposed to take on.
		/// AT_MOST: This is used by the parent to impose a maximum size on the child.
		/// The child can gurantee it size greater than zero, or less than or equal to the size specified by the parent.
		/// </summary>
		private int CreateMeasureSpec(int widthMeasureSpec)
		{
			// An AtMost spec with no practical limit lets GridView report the height of all its
			// rows.
			var expandSpec = View.MeasureSpec.MakeMeasureSpec(int.MaxValue, MeasureSpecMode.AtMost);

			// HACK! TAKE THAT ANDROID!
			base.OnMeasure(widthMeasureSpec, expandSpec);

			// When that trial pass reports more than 100000 px, the spec switches to Exactly mode
			// with the same size.
			if (this.MeasuredHeight > 100000)
			{
				expandSpec = View.MeasureSpec.MakeMeasureSpec(int.MaxValue, MeasureSpecMode.Exactly);
			}
			return expandSpec;
		}
	}
}
