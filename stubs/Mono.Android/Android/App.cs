// Stand-in for Mono.Android's Android.App: activities (state and lifecycle hooks the host runtime drives),
// the application context, dialogs kept in a list of shown dialogs, and notifications kept by id.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public partial class ActivityAttribute
    {
        public bool MainLauncher { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public partial class Application
    {
        private static Context _context;

        public Application()
        {
        }

        // The process-wide application context.
        public static Context Context
        {
            // On first use this builds a plain Application object and keeps it. In Xamarin, this
            // property gives the context of the running app.
            get { return _context ?? (_context = new Application()); }
        }
    }

    public partial class Activity
    {
        private View _contentView;
        private Window _window;
        private string[] _requestedPermissions;

        public Activity()
        {
        }

        public Intent Intent { get; set; }

        // The root of the view tree given to SetContentView.
        public View ContentView
        {
            get { return _contentView; }
        }

        public int ContentLayoutId { get; private set; }

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        // What SetResult last gave, handed to the caller's OnActivityResult when this activity finishes.
        public Result ResultCode { get; private set; }

        public Intent ResultData { get; private set; }

        public virtual Window Window
        {
            get { return _window ?? (_window = new Window(this)); }
        }

        // Requests kept for the host runtime: the last OverridePendingTransition, SetFinishOnTouchOutside
        // and the permission request waiting for an answer.
        internal int PendingEnterAnimation { get; private set; }

        internal int PendingExitAnimation { get; private set; }

        // Null until SetFinishOnTouchOutside is called (the theme decides then).
        internal bool? FinishOnTouchOutside { get; private set; }

        internal string[] RequestedPermissions
        {
            get { return _requestedPermissions; }
        }

        internal int PermissionRequestCode { get; private set; }

        public virtual IWindowManager WindowManager
        {
            get { return GetSystemService(WindowService) as IWindowManager ?? Window.WindowManager; }
        }

        public virtual LayoutInflater LayoutInflater
        {
            get { return LayoutInflater.From(this); }
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnStop()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            return false;
        }

        public virtual bool DispatchTouchEvent(MotionEvent ev)
        {
            // Goes straight to OnTouchEvent, unlike Android, where the window's view tree gets the
            // event first and OnTouchEvent runs only when no view handles it.
            return OnTouchEvent(ev);
        }

        public virtual void Finish()
        {
            // Only marks the activity as finishing. No OnPause, OnStop or OnDestroy runs here, and
            // no result is delivered here. In Android, finishing leads the system to run those
            // steps and hand back the result, while here they come only through the Perform entry
            // points the host calls.
            IsFinishing = true;
        }

        public virtual void SetContentView(int layoutResID)
        {
            ContentLayoutId = layoutResID;
            SetContentView(LayoutInflater.Inflate(layoutResID, (ViewGroup)null));
        }

        public virtual void SetContentView(View view)
        {
            _contentView = view;
            Window.SetContentView(view);
        }

        public View FindViewById(int id)
        {
            // 0 is no resource id (GetIdentifier's "not found").
            if (id == 0 || _contentView == null)
                return null;
            return _contentView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            RequestStart(intent, requestCode);
        }

        public virtual void StartActivityForResult(Type activityType, int requestCode)
        {
            StartActivityForResult(new Intent(this, activityType), requestCode);
        }

        // Runs the action now when called on the UI thread, else posts it to the main looper.
        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
                action();
            else
                new Handler(Looper.MainLooper).Post(action);
        }

        // The transition is kept for the host; nothing is animated.
        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
            PendingEnterAnimation = enterAnim;
            PendingExitAnimation = exitAnim;
        }

        public bool RequestWindowFeature(WindowFeatures featureId)
        {
            // Always reports success. Android returns whether the feature could be enabled, and it
            // throws when this is called after content has been set.
            return true;
        }

        public void SetFinishOnTouchOutside(bool finish)
        {
            FinishOnTouchOutside = finish;
        }

        // The request is kept until the host answers it through PerformRequestPermissionsResult.
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            _requestedPermissions = permissions;
            PermissionRequestCode = requestCode;
        }

        // Lifecycle entry points for the host runtime, in Android's order.
        internal void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        internal void PerformStart()
        {
            OnStart();
        }

        internal void PerformResume()
        {
            OnResume();
        }

        internal void PerformPause()
        {
            OnPause();
        }

        internal void PerformStop()
        {
            OnStop();
        }

        internal void PerformDestroy()
        {
            OnDestroy();
            IsDestroyed = true;
        }

        internal void PerformNewIntent(Intent intent)
        {
            Intent = intent;
            OnNewIntent(intent);
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data)
        {
            OnActivityResult(requestCode, resultCode, data);
        }

        internal void PerformRequestPermissionsResult(Permission[] grantResults)
        {
            string[] permissions = _requestedPermissions ?? new string[0];
            _requestedPermissions = null;
            OnRequestPermissionsResult(PermissionRequestCode, permissions, grantResults);
        }
    }

    // A window on top of the current activity. Show() puts it in Dialog.Shown and Dismiss() takes it
    // out, so a host can print the shown dialogs and press their buttons.
    public partial class Dialog
    {
        private static readonly List<Dialog> _shown = new List<Dialog>();

        private readonly Context _context;
        private Window _window;
        private View _contentView;

        public Dialog(Context context)
            : this(context, 0)
        {
        }

        public Dialog(Context context, int themeResId)
        {
            _context = context;
            ThemeResId = themeResId;
        }

        // Dialogs showing now, oldest first.
        public static IReadOnlyList<Dialog> Shown
        {
            get
            {
                lock (_shown)
                    return _shown.ToArray();
            }
        }

        public Context Context
        {
            get { return _context; }
        }

        public int ThemeResId { get; }

        public string Title { get; private set; }

        public bool IsShowing { get; private set; }

        public View ContentView
        {
            get { return _contentView; }
        }

        public Window Window
        {
            get { return _window ?? (_window = new Window(_context)); }
        }

        public void SetTitle(string title)
        {
            Title = title;
        }

        public void SetTitle(int titleId)
        {
            Title = _context.GetString(titleId);
        }

        /// <summary>
        /// The flag is ignored, unlike Android, where false stops the Back key from cancelling the
        /// dialog.
        /// </summary>
        public void SetCancelable(bool flag)
        {
        }

        /// <summary>
        /// Ignored, unlike Android, where true lets a touch outside the dialog's window cancel it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel)
        {
        }

        public void SetContentView(View view)
        {
            _contentView = view;
            Window.SetContentView(view);
        }

        public View FindViewById(int id)
        {
            if (id == 0 || _contentView == null)
                return null;
            return _contentView.FindViewById(id);
        }

        /// <summary>
        /// Only adds the dialog to Shown and sets IsShowing, so nothing is drawn. Showing the same
        /// dialog again does not add it to the list twice.
        /// </summary>
        public virtual void Show()
        {
            lock (_shown)
            {
                if (!_shown.Contains(this))
                    _shown.Add(this);
            }
            IsShowing = true;
        }

        public virtual void Dismiss()
        {
            lock (_shown)
                _shown.Remove(this);
            IsShowing = false;
        }

        public virtual void Cancel()
        {
            Dismiss();
        }
    }

    public partial class AlertDialog
    {
        public const int ButtonPositive = -1;
        public const int ButtonNegative = -2;

        // A button as the app set it: which (ButtonPositive...), its text and its click handler.
        public sealed class DialogButton
        {
            internal DialogButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                Which = which;
                Text = text;
                Handler = handler;
            }

            public int Which { get; }

            public string Text { get; }

            public EventHandler<DialogClickEventArgs> Handler { get; }
        }

        private readonly List<DialogButton> _buttons = new List<DialogButton>();
        private string[] _items;
        private bool[] _checkedItems;
        private EventHandler<DialogMultiChoiceClickEventArgs> _multiChoiceHandler;

        protected AlertDialog(Context context)
            : base(context)
        {
        }

        protected AlertDialog(Context context, int themeResId)
            : base(context, themeResId)
        {
        }

        public string Message { get; private set; }

        public IReadOnlyList<DialogButton> Buttons
        {
            get { return _buttons.ToArray(); }
        }

        // The multi-choice rows and their checked state (null when the dialog has no rows).
        public IReadOnlyList<string> Items
        {
            get { return _items; }
        }

        public IReadOnlyList<bool> CheckedItems
        {
            get { return _checkedItems; }
        }

        public void SetMessage(string message)
        {
            Message = message;
        }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            _buttons.RemoveAll(b => b.Which == whichButton);
            _buttons.Add(new DialogButton(whichButton, text, handler));
            _buttons.Sort((a, b) => b.Which.CompareTo(a.Which));
        }

        public void SetButton2(string text, EventHandler<DialogClickEventArgs> handler)
        {
            SetButton(ButtonNegative, text, handler);
        }

        // Host: a press of the button, then the dialog closes (as an alert dialog does).
        public void PressButton(int whichButton)
        {
            var button = _buttons.Find(b => b.Which == whichButton);
            if (button == null)
                throw new InvalidOperationException("The dialog has no button " + whichButton);
            if (button.Handler != null)
                button.Handler(this, new DialogClickEventArgs(whichButton));
            Dismiss();
        }

        // Host: a tap on multi-choice row `which`, which flips its checked state.
        public void ToggleItem(int which)
        {
            if (_items == null || which < 0 || which >= _items.Length)
                throw new ArgumentOutOfRangeException(nameof(which));
            _checkedItems[which] = !_checkedItems[which];
            if (_multiChoiceHandler != null)
                _multiChoiceHandler(this, new DialogMultiChoiceClickEventArgs(which, _checkedItems[which]));
        }

        private void SetMultiChoiceItems(string[] items, bool[] checkedItems, EventHandler<DialogMultiChoiceClickEventArgs> handler)
        {
            _items = items == null ? null : (string[])items.Clone();
            _checkedItems = new bool[_items == null ? 0 : _items.Length];
            if (checkedItems != null)
                Array.Copy(checkedItems, _checkedItems, Math.Min(checkedItems.Length, _checkedItems.Length));
            _multiChoiceHandler = handler;
        }

        public partial class Builder
        {
            private readonly Context _context;
            private readonly int _themeResId;
            private readonly List<DialogButton> _buttons = new List<DialogButton>();
            private string _title;
            private string _message;
            private View _view;
            private string[] _items;
            private bool[] _checkedItems;
            private EventHandler<DialogMultiChoiceClickEventArgs> _multiChoiceHandler;

            public Builder(Context context)
                : this(context, 0)
            {
            }

            public Builder(Context context, int themeResId)
            {
                _context = context ?? throw new ArgumentNullException(nameof(context));
                _themeResId = themeResId;
            }

            public Builder SetTitle(string title)
            {
                _title = title;
                return this;
            }

            public Builder SetTitle(int titleId)
            {
                return SetTitle(_context.GetString(titleId));
            }

            public Builder SetMessage(string message)
            {
                _message = message;
                return this;
            }

            public Builder SetMessage(int messageId)
            {
                return SetMessage(_context.GetString(messageId));
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return AddButton(ButtonPositive, text, handler);
            }

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                return AddButton(ButtonPositive, _context.GetString(textId), handler);
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return AddButton(ButtonNegative, text, handler);
            }

            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler)
            {
                return AddButton(ButtonNegative, _context.GetString(textId), handler);
            }

            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, EventHandler<DialogMultiChoiceClickEventArgs> handler)
            {
                _items = items;
                _checkedItems = checkedItems;
                _multiChoiceHandler = handler;
                return this;
            }

            public Builder SetView(View view)
            {
                _view = view;
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context, _themeResId);
                dialog.SetTitle(_title);
                dialog.SetMessage(_message);
                foreach (var button in _buttons)
                    dialog.SetButton(button.Which, button.Text, button.Handler);
                if (_items != null)
                    dialog.SetMultiChoiceItems(_items, _checkedItems, _multiChoiceHandler);
                if (_view != null)
                    dialog.SetContentView(_view);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }

            private Builder AddButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                _buttons.RemoveAll(b => b.Which == which);
                _buttons.Add(new DialogButton(which, text, handler));
                return this;
            }
        }
    }

    public partial class ProgressDialog
    {
        public ProgressDialog(Context context)
            : base(context)
        {
        }

        public bool Indeterminate { get; set; }
    }

    // Month is 0-based, as the app passes it; the positive button reports the date through the callback.
    public partial class DatePickerDialog
    {
        private readonly EventHandler<DateSetEventArgs> _callback;

        public DatePickerDialog(Context context, int themeResId, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth)
            : base(context, themeResId)
        {
            _callback = callBack;
            UpdateDate(year, monthOfYear, dayOfMonth);
            SetButton(ButtonPositive, "OK", (sender, args) =>
            {
                if (_callback != null)
                    _callback(this, new DateSetEventArgs(Year, Month, DayOfMonth));
            });
            SetButton(ButtonNegative, "Cancel", null);
        }

        public int Year { get; private set; }

        public int Month { get; private set; }

        public int DayOfMonth { get; private set; }

        public void UpdateDate(int year, int monthOfYear, int dayOfMonth)
        {
            // Checked now, so a bad date fails here rather than in the callback.
            new DateTime(year, monthOfYear + 1, dayOfMonth);
            Year = year;
            Month = monthOfYear;
            DayOfMonth = dayOfMonth;
        }

        public partial class DateSetEventArgs
        {
            public DateSetEventArgs(int year, int monthOfYear, int dayOfMonth)
            {
                Year = year;
                MonthOfYear = monthOfYear;
                DayOfMonth = dayOfMonth;
            }

            public int Year { get; }

            public int MonthOfYear { get; }

            public int DayOfMonth { get; }

            public DateTime Date
            {
                get { return new DateTime(Year, MonthOfYear + 1, DayOfMonth); }
            }
        }
    }

    public partial class DialogFragment
    {
        public DialogFragment()
        {
        }

        // The dialog the fragment shows, once the host has made it.
        public Dialog Dialog { get; internal set; }

        /// <summary>
        /// The body is empty, unlike Android's DialogFragment, whose base OnStart shows the
        /// fragment's dialog.
        /// </summary>
        public virtual void OnStart()
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }
    }

    // What NotificationCompat.Builder.Build() makes.
    public sealed class Notification : Java.Lang.Object
    {
        internal Notification(string contentTitle, string contentText, int smallIcon, int progressMax, int progress, bool progressIndeterminate)
        {
            ContentTitle = contentTitle;
            ContentText = contentText;
            SmallIcon = smallIcon;
            ProgressMax = progressMax;
            Progress = progress;
            ProgressIndeterminate = progressIndeterminate;
        }

        public string ContentTitle { get; }

        public string ContentText { get; }

        public int SmallIcon { get; }

        public int ProgressMax { get; }

        public int Progress { get; }

        public bool ProgressIndeterminate { get; }

        public override string ToString()
        {
            string text = ContentTitle + ": " + ContentText;
            if (ProgressIndeterminate)
                return text + " [...]";
            if (ProgressMax > 0)
                return text + " [" + Progress + "/" + ProgressMax + "]";
            return text;
        }
    }

    // Posted notifications are kept process-wide by id, as the system keeps them.
    public partial class NotificationManager
    {
        private static readonly Dictionary<int, Notification> _posted = new Dictionary<int, Notification>();

        public static IReadOnlyDictionary<int, Notification> Posted
        {
            get
            {
                lock (_posted)
                    return new Dictionary<int, Notification>(_posted);
            }
        }

        /// <summary>
        /// Only records the notification, replacing any earlier one with the same id. Nothing is
        /// put in a status bar as Android does, so the notification is seen only through Posted.
        /// </summary>
        public void Notify(int id, Notification notification)
        {
            if (notification == null)
                throw new ArgumentNullException(nameof(notification));
            lock (_posted)
                _posted[id] = notification;
        }
    }
}
