// Stand-in for Mono.Android and the Android support libraries: the declarations of every type the
// app names, with their bases. Members are in the files beside this one, by namespace.
// Generated once from the app's uses; edit freely.

namespace Android
{
    public partial class Manifest
    {
        public partial class Permission { }
    }
    public partial class Resource
    {
        public partial class Color { }
        public partial class Drawable { }
        public partial class Style { }
    }
}

namespace Android.Animation
{
    public partial class LayoutTransition : Java.Lang.Object { }
}

namespace Android.App
{
    public partial class Activity : Android.Content.Context { }
    public partial class ActivityAttribute : System.Attribute { }
    public partial class AlertDialog : Android.App.Dialog
    {
        public partial class Builder : Java.Lang.Object { }
    }
    public partial class Application : Android.Content.Context { }
    public partial class DatePickerDialog : Android.App.AlertDialog
    {
        public partial class DateSetEventArgs : System.EventArgs { }
    }
    public partial class Dialog : Java.Lang.Object { }
    public partial class DialogFragment : Java.Lang.Object { }
    public partial class NotificationManager : Java.Lang.Object { }
    public partial class ProgressDialog : Android.App.AlertDialog { }
    public enum Result { Canceled = 0, Ok = -1 }
}

namespace Android.Content
{
    /// <summary>
    /// Only these four flags are declared; Android's ActivityFlags has many more, such as SingleTop
    /// and NoHistory.
    /// </summary>
    [System.Flags] public enum ActivityFlags { ClearTask = 32768, ClearTop = 67108864, NewTask = 268435456, ReorderToFront = 131072 }
    public abstract partial class Context : Java.Lang.Object { }
    public partial class DialogClickEventArgs : System.EventArgs { }
    public partial class DialogMultiChoiceClickEventArgs : System.EventArgs { }
    public partial interface ISharedPreferences { }
    public partial interface ISharedPreferencesEditor { }
    public partial class Intent : Java.Lang.Object { }
}

namespace Android.Content.PM
{
    public enum Permission { Granted = 0, Denied = -1 }
    /// <summary>
    /// Only Portrait is named; the default value 0, which is Landscape in Android, has no name
    /// here.
    /// </summary>
    public enum ScreenOrientation { Portrait = 1 }
}

namespace Android.Content.Res
{
    public partial class Configuration : Java.Lang.Object { }
    public partial class Resources : Java.Lang.Object { }
    public partial class TypedArray : Java.Lang.Object { }
}

namespace Android.Graphics
{
    public partial class Bitmap : Java.Lang.Object
    {
        public partial class Config : Java.Lang.Object { }
    }
    public partial class BitmapFactory : Java.Lang.Object
    {
        public partial class Options : Java.Lang.Object { }
    }
    public partial class Canvas : Java.Lang.Object { }
    public partial struct Color { }
    public partial class Point : Java.Lang.Object { }
    public partial class Rect : Java.Lang.Object { }
    public partial class Shader : Java.Lang.Object
    {
        public partial class TileMode : Java.Lang.Object { }
    }
    /// <summary>
    /// Lacks Android's Italic (2) and BoldItalic (3).
    /// </summary>
    public enum TypefaceStyle { Bold = 1, Normal = 0 }
}

namespace Android.Graphics.Drawables
{
    public partial class BitmapDrawable : Android.Graphics.Drawables.Drawable { }
    public partial class ColorDrawable : Android.Graphics.Drawables.Drawable { }
    public abstract partial class Drawable : Java.Lang.Object { }
    public partial class TransitionDrawable : Android.Graphics.Drawables.Drawable { }
}

namespace Android.Locations
{
    /// <summary>
    /// Lacks Android's Coarse (2).
    /// </summary>
    public enum Accuracy { Fine = 1 }
    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }
    public partial class Criteria : Java.Lang.Object { }
    public partial interface ILocationListener { }
    public partial class Location : Java.Lang.Object { }
    public partial class LocationManager : Java.Lang.Object { }
}

namespace Android.Net
{
    public partial class ConnectivityManager : Java.Lang.Object { }
    public partial class NetworkInfo : Java.Lang.Object { }
    public abstract partial class Uri : Java.Lang.Object { }
}

namespace Android.OS
{
    public abstract partial class AsyncTask : Java.Lang.Object { }
    public static partial class Build
    {
        public static partial class VERSION { }
    }
    /// <summary>
    /// Only M is declared, while Android's enum names every API level.
    /// </summary>
    public enum BuildVersionCodes { M = 23 }
    public partial class Bundle : Java.Lang.Object { }
    public partial class Handler : Java.Lang.Object { }
    public partial class Looper : Java.Lang.Object { }
    public static partial class SystemClock { }
}

namespace Android.Preferences
{
    public partial class PreferenceManager : Java.Lang.Object { }
}

namespace Android.Provider
{
    public partial class Settings { }
}

namespace Android.Runtime
{
    public partial class GeneratedEnumAttribute : System.Attribute { }
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }
    public partial class ResourceIdManager : Java.Lang.Object { }
}

namespace Android.Support.V4.App
{
    public partial class ActivityCompat : Java.Lang.Object { }
    public partial class Fragment : Java.Lang.Object { }
    public partial class FragmentActivity : Android.App.Activity { }
    public abstract partial class FragmentManager : Java.Lang.Object { }
    public abstract partial class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter { }
    public partial class NotificationCompat : Java.Lang.Object
    {
        public partial class Builder : Java.Lang.Object { }
    }
}

namespace Android.Support.V4.View
{
    public abstract partial class PagerAdapter : Java.Lang.Object { }
    public partial class ViewPager : Android.Views.ViewGroup
    {
        public partial class PageSelectedEventArgs : System.EventArgs { }
    }
}

namespace Android.Support.V4.Widget
{
    public partial class DrawerLayout : Android.Views.ViewGroup { }
    public partial class GravityCompat : Java.Lang.Object { }
}

namespace Android.Support.V7.Widget
{
    public partial class LinearLayoutManager : Android.Support.V7.Widget.RecyclerView.LayoutManager { }
    public partial class RecyclerView : Android.Views.ViewGroup
    {
        public abstract partial class Adapter : Java.Lang.Object { }
        public partial class LayoutManager : Java.Lang.Object { }
        public abstract partial class ViewHolder : Java.Lang.Object { }
    }
}

namespace Android.Telephony
{
    /// <summary>
    /// Only Ready is named; 0, which is Android's Unknown, and the other states such as Absent (1)
    /// have no name here.
    /// </summary>
    public enum SimState { Ready = 5 }
    public partial class TelephonyManager : Java.Lang.Object { }
}

namespace Android.Text
{
    public partial class Layout : Java.Lang.Object { }
    public partial class TextChangedEventArgs : System.EventArgs { }
    public partial class TextUtils : Java.Lang.Object
    {
        public partial class TruncateAt : Java.Lang.Object { }
    }
}

namespace Android.Util
{
    /// <summary>
    /// Only Sp is named; Android's Px (0), Dip (1), Pt (3), In (4) and Mm (5) are missing.
    /// </summary>
    public enum ComplexUnitType { Sp = 2 }
    public partial class DisplayMetrics : Java.Lang.Object { }
    public partial interface IAttributeSet { }
    public partial class Log : Java.Lang.Object { }
    public partial class Patterns : Java.Lang.Object { }
}

namespace Android.Views
{
    public partial class Display : Java.Lang.Object { }
    public partial class GestureDetector : Java.Lang.Object
    {
        public partial interface IOnGestureListener { }
    }
    /// <summary>
    /// Holds only these six flags; Android's GravityFlags also has others, such as Bottom (80) and
    /// CenterHorizontal (1).
    /// </summary>
    [System.Flags] public enum GravityFlags { Center = 17, CenterVertical = 16, Left = 3, NoGravity = 0, Right = 5, Top = 48 }
    public partial interface IWindowManager { }
    public partial class KeyEvent : Java.Lang.Object { }
    /// <summary>
    /// Lacks Android's Up (1) and Multiple (2).
    /// </summary>
    public enum KeyEventActions { Down = 0 }
    public enum Keycode { Enter = 66 }
    public partial class LayoutInflater : Java.Lang.Object { }
    public enum MeasureSpecMode { AtMost = -2147483648, Exactly = 1073741824, Unspecified = 0 }
    public partial class MotionEvent : Java.Lang.Object { }
    /// <summary>
    /// Lacks Android's Move (2) and Cancel (3), so those actions show up only as bare numbers here.
    /// </summary>
    public enum MotionEventActions { Down = 0, Up = 1 }
    public partial class View : Java.Lang.Object
    {
        public partial interface IOnTouchListener { }
        public static partial class MeasureSpec { }
        public partial class TouchEventArgs : System.EventArgs { }
    }
    public abstract partial class ViewGroup : Android.Views.View
    {
        public partial class LayoutParams : Java.Lang.Object { }
        public partial class MarginLayoutParams : Android.Views.ViewGroup.LayoutParams { }
    }
    public partial class ViewPropertyAnimator : Java.Lang.Object { }
    public enum ViewStates { Gone = 8, Invisible = 4, Visible = 0 }
    public partial class ViewTreeObserver : Java.Lang.Object { }
    public partial class Window : Java.Lang.Object { }
    public enum WindowFeatures { ActionBar = 8, NoTitle = 1 }
    public partial class WindowManagerLayoutParams : Android.Views.ViewGroup.LayoutParams { }
}

namespace Android.Views.Animations
{
    public abstract partial class Animation : Java.Lang.Object
    {
        public partial class AnimationEndEventArgs : System.EventArgs { }
    }
    public partial class AnimationUtils : Java.Lang.Object { }
}

namespace Android.Views.InputMethods
{
    /// <summary>
    /// Lacks Android's ImplicitOnly (1) and NotAlways (2).
    /// </summary>
    public enum HideSoftInputFlags { None = 0 }
    /// <summary>
    /// Names only ImeNull and Search; Android's Done (6), Go (2), Next (5) and Send (4) are
    /// missing.
    /// </summary>
    public enum ImeAction { ImeNull = 0, Search = 3 }
    public partial class InputMethodManager : Java.Lang.Object { }
    /// <summary>
    /// Lacks Android's Forced (2).
    /// </summary>
    public enum ShowFlags { Implicit = 1 }
}

namespace Android.Widget
{
    public abstract partial class AdapterView : Android.Views.ViewGroup
    {
        public partial class ItemClickEventArgs : System.EventArgs { }
        public partial class ItemLongClickEventArgs : System.EventArgs { }
        public partial class ItemSelectedEventArgs : System.EventArgs { }
    }
    public abstract partial class AdapterView<T> : Android.Widget.AdapterView { }
    public abstract partial class BaseAdapter : Java.Lang.Object, Android.Widget.IListAdapter, Android.Widget.ISpinnerAdapter { }
    public abstract partial class BaseAdapter<T> : Android.Widget.BaseAdapter { }
    public abstract partial class BaseExpandableListAdapter : Java.Lang.Object, Android.Widget.IExpandableListAdapter { }
    public partial class Button : Android.Widget.TextView { }
    public partial class CheckBox : Android.Widget.CompoundButton { }
    public partial class CompoundButton : Android.Widget.Button
    {
        public partial class CheckedChangeEventArgs : System.EventArgs { }
    }
    public partial class EditText : Android.Widget.TextView { }
    public partial class ExpandableListView : Android.Widget.ListView { }
    public partial class FrameLayout : Android.Views.ViewGroup { }
    public partial class GridView : Android.Widget.AdapterView<Android.Widget.IListAdapter> { }
    public partial class HorizontalScrollView : Android.Widget.FrameLayout { }
    public partial interface IExpandableListAdapter { }
    public partial interface IListAdapter { }
    public partial interface ISpinnerAdapter { }
    public partial class ImageButton : Android.Widget.ImageView { }
    public partial class ImageView : Android.Views.View
    {
        public partial class ScaleType : Java.Lang.Object { }
    }
    public partial class LinearLayout : Android.Views.ViewGroup
    {
        public partial class LayoutParams : Android.Views.ViewGroup.MarginLayoutParams { }
    }
    public partial class ListView : Android.Widget.AdapterView<Android.Widget.IListAdapter> { }
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public partial class RadioButton : Android.Widget.CompoundButton { }
    public partial class RelativeLayout : Android.Views.ViewGroup { }
    public partial class ScrollView : Android.Widget.FrameLayout { }
    public partial class Spinner : Android.Widget.AdapterView<Android.Widget.ISpinnerAdapter> { }
    public partial class TextView : Android.Views.View
    {
        public partial class BufferType : Java.Lang.Object { }
        public partial class EditorActionEventArgs : System.EventArgs { }
    }
    public partial class Toast : Java.Lang.Object { }
    public enum ToastLength { Long = 1, Short = 0 }
}

namespace Java.IO
{
    public partial class File : Java.Lang.Object { }
    public partial class FileOutputStream : Java.Lang.Object { }
}

namespace Java.Lang
{
    public partial class IllegalArgumentException : System.Exception { }
    public partial class Object { }
    public partial class OutOfMemoryError : System.Exception { }
    public partial class Thread : Java.Lang.Object { }
}

namespace Java.Util
{
    public partial class Locale : Java.Lang.Object { }
}

namespace Java.Util.Regex
{
    public partial class Matcher : Java.Lang.Object { }
    public partial class Pattern : Java.Lang.Object { }
}
