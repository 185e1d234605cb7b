// Stand-in for Mono.Android's Android.Content (Context, Intent, shared preferences, dialog click args) and
// Android.Content.Res (Resources, Configuration, TypedArray). Starts and services wait for the host runtime.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Util;

namespace Android.Content
{
    public abstract partial class Context
    {
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string TelephonyService = "phone";
        public const string WindowService = "window";

        private static readonly ConcurrentDictionary<string, Java.Lang.Object> _systemServices = new ConcurrentDictionary<string, Java.Lang.Object>(StringComparer.Ordinal);
        private static readonly ConcurrentDictionary<string, bool> _grantedPermissions = new ConcurrentDictionary<string, bool>(StringComparer.Ordinal);
        private static readonly ConcurrentQueue<StartRequest> _startRequests = new ConcurrentQueue<StartRequest>();

        private Resources _resources;

        protected Context()
        {
        }

        public virtual Context ApplicationContext
        {
            get { return Application.Context; }
        }

        public virtual Resources Resources
        {
            get { return _resources ?? (_resources = new Resources()); }
        }

        // <app data folder>/files, the app data folder being Environment.SpecialFolder.MyDocuments.
        public virtual Java.IO.File FilesDir
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create), "files");
                Directory.CreateDirectory(path);
                return new Java.IO.File(path);
            }
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public string GetString(int resId, params object[] formatArgs)
        {
            // Formatting uses .NET composite placeholders such as {0}, unlike Android, which
            // formats with Java-style specifiers such as %1$s or %d, so strings written with those
            // specifiers come back unsubstituted here.
            return string.Format(Resources.GetString(resId), formatArgs);
        }

        public int GetColor(int id)
        {
            return Resources.GetColor(id);
        }

        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs)
        {
            // The attribute set is ignored and the array has no values, so every getter on it
            // returns its default, unlike Android, which fills the array from the set and the
            // theme.
            return new TypedArray(attrs == null ? 0 : attrs.Length);
        }

        // Services the host registered under the name, and the notification manager; null otherwise.
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            Java.Lang.Object service;
            if (name != null && _systemServices.TryGetValue(name, out service))
                return service;
            if (name == NotificationService)
                return new NotificationManager();
            return null;
        }

        public virtual Android.Content.PM.Permission CheckSelfPermission(string permission)
        {
            return permission != null && _grantedPermissions.ContainsKey(permission)
                ? Android.Content.PM.Permission.Granted
                : Android.Content.PM.Permission.Denied;
        }

        public virtual void StartActivity(Intent intent)
        {
            RequestStart(intent, -1);
        }

        public virtual void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        // Keeps the start for the host; requestCode is -1 when no result is wanted.
        protected void RequestStart(Intent intent, int requestCode)
        {
            if (intent == null)
                throw new ArgumentNullException(nameof(intent));
            _startRequests.Enqueue(new StartRequest(this, intent, requestCode));
        }

        // Host: the next start the app asked for, in order, or false when none is waiting.
        public static bool TryTakeStartRequest(out StartRequest request)
        {
            return _startRequests.TryDequeue(out request);
        }

        // Host: the object GetSystemService returns for the name (input method, connectivity, location...).
        public static void RegisterSystemService(string name, Java.Lang.Object service)
        {
            if (service == null)
            {
                Java.Lang.Object removed;
                _systemServices.TryRemove(name, out removed);
            }
            else
            {
                _systemServices[name] = service;
            }
        }

        // Host: permissions CheckSelfPermission answers Granted for.
        public static void GrantPermission(string permission, bool granted)
        {
            bool removed;
            if (granted)
                _grantedPermissions[permission] = true;
            else
                _grantedPermissions.TryRemove(permission, out removed);
        }
    }

    // A start asked for by StartActivity or StartActivityForResult and not yet taken by the host.
    public sealed class StartRequest
    {
        public StartRequest(Context caller, Intent intent, int requestCode)
        {
            Caller = caller;
            Intent = intent;
            RequestCode = requestCode;
        }

        public Context Caller { get; }

        public Intent Intent { get; }

        public int RequestCode { get; }
    }

    public partial class Intent
    {
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        private readonly Bundle _extras = new Bundle();

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, System.Type type)
        {
            ActivityType = type ?? throw new ArgumentNullException(nameof(type));
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; private set; }

        // MIME type set by SetType.
        public string Type { get; private set; }

        // The activity class this intent names (its component), or null for an implicit intent.
        public System.Type ActivityType { get; set; }

        public ActivityFlags Flags { get; set; }

        // A copy of the extras, or null when there are none.
        public Bundle Extras
        {
            get { return _extras.IsEmpty ? null : new Bundle(_extras); }
        }

        // As on Android, setting the data clears the type and setting the type clears the data.
        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            Type = null;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            Data = null;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            _extras.Put(name, value);
            return this;
        }

        public Intent PutExtra(string name, int[] value)
        {
            _extras.Put(name, value);
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            _extras.Put(name, value);
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            _extras.Put(name, value);
            return this;
        }

        public Intent PutExtra(string name, string[] value)
        {
            _extras.Put(name, value);
            return this;
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            object value = _extras.Get(name);
            return value is int ? (int)value : defaultValue;
        }

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            object value = _extras.Get(name);
            return value is bool ? (bool)value : defaultValue;
        }

        public string GetStringExtra(string name)
        {
            return _extras.Get(name) as string;
        }

        public int[] GetIntArrayExtra(string name)
        {
            return _extras.Get(name) as int[];
        }

        public string[] GetStringArrayExtra(string name)
        {
            return _extras.Get(name) as string[];
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser._extras.Put(ExtraIntent, target);
            if (title != null)
                chooser._extras.Put(ExtraTitle, title);
            return chooser;
        }

        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null)
                parts.Add("act=" + Action);
            if (Data != null)
                parts.Add("dat=" + Data);
            if (Type != null)
                parts.Add("typ=" + Type);
            if (Flags != 0)
                parts.Add("flg=" + Flags);
            if (ActivityType != null)
                parts.Add("cmp=" + ActivityType.FullName);
            if (!_extras.IsEmpty)
                parts.Add("extras=" + _extras);
            return "Intent { " + string.Join(" ", parts) + " }";
        }
    }

    public partial interface ISharedPreferences
    {
        int GetInt(string key, int defValue);

        ISharedPreferencesEditor Edit();
    }

    public partial interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutInt(string key, int value);

        void Apply();
    }

    public partial class DialogClickEventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    public partial class DialogMultiChoiceClickEventArgs
    {
        public DialogMultiChoiceClickEventArgs(int which, bool isChecked)
        {
            Which = which;
            IsChecked = isChecked;
        }

        public int Which { get; }

        public bool IsChecked { get; }
    }
}

namespace Android.Content.Res
{
    // Resource lookups are served by the host runtime's resource table; before it is loaded they answer
    // "nothing" (empty string, 0, null). Inside this class `System` is the property: write global::System.
    public partial class Resources
    {
        private static Resources _system;

        private Configuration _configuration;
        private DisplayMetrics _displayMetrics;

        public Resources()
        {
        }

        public static Resources System
        {
            // Lookups here go to the app's resource table like any other instance, unlike Android,
            // where the system resources hold only framework resources.
            get { return _system ?? (_system = new Resources()); }
        }

        public virtual Configuration Configuration
        {
            get { return _configuration ?? (_configuration = new Configuration { Locale = Java.Util.Locale.Default }); }
        }

        public virtual DisplayMetrics DisplayMetrics
        {
            get { return _displayMetrics ?? (_displayMetrics = new DisplayMetrics()); }
        }

        public virtual void UpdateConfiguration(Configuration config, DisplayMetrics metrics)
        {
            // Only the locale is copied from the given configuration, unlike Android, which takes
            // over the whole configuration.
            if (config != null)
                _configuration = new Configuration { Locale = config.Locale };
            if (metrics != null)
                _displayMetrics = metrics;
        }

        public virtual string GetString(int id)
        {
            return Table == null ? string.Empty : Table.GetString(id, Configuration.Locale?.Language);
        }

        public virtual int GetColor(int id)
        {
            return Table == null ? 0 : Table.GetColor(id);
        }

        public virtual float GetDimension(int id)
        {
            return Table == null ? 0f : Table.GetDimension(id);
        }

        // 0 means "no such resource", as on Android.
        public virtual int GetIdentifier(string name, string defType, string defPackage)
        {
            // defPackage is ignored in this stub, while on Android it names the package to search
            // when the name carries no package prefix.
            return Table == null ? 0 : Table.GetIdentifier(name, defType);
        }

        public virtual global::System.IO.Stream OpenRawResource(int id)
        {
            return Table == null ? null : Table.OpenRawResource(id);
        }

        public virtual Android.Graphics.Drawables.Drawable GetDrawable(int id)
        {
            return Table == null ? null : Table.GetDrawable(id, this);
        }

        // The app's resource files, once the host runtime has loaded them.
        private static Android.Runtime.ResourceTable Table
        {
            get { return Android.Runtime.ResourceTable.Current; }
        }

        public class NotFoundException : global::System.Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }

    public partial class Configuration
    {
        public Configuration()
        {
        }

        public Java.Util.Locale Locale { get; set; }
    }

    // Attribute values by index in the attrs array asked for; unset values give the default.
    public partial class TypedArray
    {
        private readonly object[] _values;

        internal TypedArray(int length)
        {
            _values = new object[length];
        }

        public int Length
        {
            get { return _values.Length; }
        }

        internal void SetValue(int index, object value)
        {
            _values[index] = value;
        }

        public int GetDimensionPixelSize(int index, int defValue)
        {
            // An index outside the array gives the default value here, and values are returned
            // without unit conversion.
            object value = index >= 0 && index < _values.Length ? _values[index] : null;
            if (value is int)
                return (int)value;
            if (value is float)
                return (int)Math.Round((float)value);
            return defValue;
        }

        /// <summary>
        /// The body is empty, unlike Android, where recycling hands the array back for reuse,
        /// reading from it afterwards throws, and a second recycle throws too.
        /// </summary>
        public void Recycle()
        {
        }
    }
}
