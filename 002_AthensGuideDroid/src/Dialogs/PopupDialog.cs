/*
 * Shows a given content view as a DialogFragment with a transparent background and no title
 * divider, placed just above an anchor view. Without an anchor the window keeps its default
 * position.
 */
using Android.App;
using Android.Views;

namespace AthensGuide.Droid.Dialogs
{
    public class PopupDialog : DialogFragment
    {
        private readonly View _anchor;
        private readonly View _contentView;

        public PopupDialog(View anchor, View contentView)
        {
            _anchor = anchor;
            _contentView = contentView;
        }

        public override void OnStart()
        {
            base.OnStart();
            Dialog.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

            // Override divider default
            var resId = Dialog.Context.Resources.GetIdentifier("android:id/titleDivider", null, null);
            var divider = Dialog.FindViewById(resId);
            if (divider != null)
                divider.Visibility = ViewStates.Gone;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // Measuring with unspecified specs finds the content size before positioning; the measured
            // width and height feed the offsets.
            _contentView.Measure(View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified), View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            SetDialogPosition(_contentView.MeasuredWidth, _contentView.MeasuredHeight);
            return _contentView;
        }

        private void SetDialogPosition(int width, int height)
        {
            if (_anchor == null)
                return;

            var location = new int[2];
            _anchor.GetLocationOnScreen(location);
            // Left and Top gravity make X and Y offsets from the screen's left and top edges
            // rather than from its centre.
            Dialog.Window.SetGravity(GravityFlags.Left | GravityFlags.Top);
            var par = Dialog.Window.Attributes;
            // X centres the popup on the anchor's left edge, and Y puts the popup's bottom on the
            // anchor's top. An anchor at 300,800 with content 200 by 100 gives 200,700.
            par.X = (int)(location[0] - width * .5);
            par.Y = location[1] - height;
            Dialog.Window.Attributes = par;
        }
    }
}
