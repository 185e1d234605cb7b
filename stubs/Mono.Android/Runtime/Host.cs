// Stand-in host runtime for Mono.Android: what Android does around an app's code — it loads the app's
// resources, starts its MainLauncher activity, keeps the activity stack and drives each activity's
// lifecycle, results and Back on the main looper's thread.
using System;
using System.Collections.Generic;
using DiagnosticListener = System.Diagnostics.DiagnosticListener;
using System.Linq;
using System.Threading;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Telephony;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Runtime
{
    public static class Host
    {
        private sealed class Caller
        {
            public Activity Activity;
            public int RequestCode;
        }

        private static readonly List<Activity> Stack = new List<Activity>();
        private static readonly Dictionary<Activity, Caller> Callers = new Dictionary<Activity, Caller>();
        private static readonly List<string> Events = new List<string>();
        private static int _requestsInFlight;
        private static readonly AppTaskScheduler Tasks = new AppTaskScheduler();

        public static Assembly App { get; private set; }

        public static Activity Current
        {
            get { return Stack.LastOrDefault(); }
        }

        // Makes the calling thread the app's UI thread, loads the app's resources from the folder and
        // gives the app the system services a phone has.
        public static void Start(Assembly app, string resourcesDirectory)
        {
            App = app;
            foreach (var reference in app.GetReferencedAssemblies())
                Assembly.Load(reference);
            Looper.PrepareMainLooper();
            ResourceTable.Current = new ResourceTable(ResourceTable.FindResourceClass(app), resourcesDirectory);
            LayoutInflater.InflateHandler = LayoutReader.Inflate;
            Context.RegisterSystemService(Context.ConnectivityService, new ConnectivityManager());
            Context.RegisterSystemService(Context.LocationService, new LocationManager());
            Context.RegisterSystemService(Context.InputMethodService, new InputMethodManager());
            Context.RegisterSystemService(Context.TelephonyService, new TelephonyManager());
            Context.RegisterSystemService(Context.WindowService, new WindowManagerImpl());
            DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(CountRequests));
        }

        // The app's web requests in flight, so that Settle waits for the answers as a user would.
        private static void CountRequests(DiagnosticListener listener)
        {
            if (listener.Name != "HttpHandlerDiagnosticListener")
                return;
            listener.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
            {
                if (e.Key == "System.Net.Http.Request")
                    Interlocked.Increment(ref _requestsInFlight);
                else if (e.Key == "System.Net.Http.Response")
                    Interlocked.Decrement(ref _requestsInFlight);
            }), (name, request, context) => true);
        }

        // The activity the app marks [Activity(MainLauncher = true)].
        public static Type FindMainLauncher(Assembly app)
        {
            return app.GetTypes().First(t => t.GetCustomAttributes<ActivityAttribute>(false).Any(a => a.MainLauncher));
        }

        public static void Launch()
        {
            var main = FindMainLauncher(App);
            Application.Context.StartActivity(new Intent(Application.Context, main));
        }

        // Back: the current activity's OnBackPressed (by default it finishes).
        public static void Back()
        {
            var current = Current;
            if (current != null)
                Post(current.OnBackPressed);
        }

        // Runs an action on the UI thread, as input from the user would.
        public static void Post(Action action)
        {
            new Handler(Looper.MainLooper).Post(action);
        }

        // Lines for what left the app since the last call: intents no activity of the app takes, and
        // errors the app did not catch.
        public static List<string> TakeEvents()
        {
            lock (Events)
            {
                var taken = Events.ToList();
                Events.Clear();
                return taken;
            }
        }

        // Runs the looper, starting and finishing the activities the app asks for, until the app has
        // been quiet (no message due, no task in flight) for quietMs, or until maxMs passed. The looper
        // runs as a task of the app's scheduler, so the tasks its messages start are counted too.
        public static void Settle(int maxMs, int quietMs = 300)
        {
            long end = SystemClock.UptimeMillis() + maxMs;
            long quietSince = SystemClock.UptimeMillis();
            while (SystemClock.UptimeMillis() < end)
            {
                var pump = new System.Threading.Tasks.Task<bool>(() =>
                {
                    int messages;
                    try
                    {
                        messages = Looper.MainLooper.RunFor(20);
                    }
                    catch (Exception e)
                    {
                        Report(e);
                        messages = 1;
                    }
                    bool changed = (ProcessStarts() | ProcessFinishes() | AnswerPermissions()) || messages > 0;
                    if (changed)
                        LayOut();
                    return changed;
                });
                pump.RunSynchronously(Tasks);
                bool anyChange = pump.Result;
                long now = SystemClock.UptimeMillis();
                if (anyChange || Looper.MainLooper.PendingCount > 0 || AsyncTask.InFlightCount > 0 || _requestsInFlight > 0 || Tasks.InFlightCount > 0)
                    quietSince = now;
                else if (now - quietSince >= quietMs)
                    return;
            }
        }

        public static void Report(Exception e)
        {
            var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            lock (Events)
                Events.Add("crash: " + inner.GetType().Name + ": " + inner.Message + " " + inner.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        // After each round that changed something, the screen shown is measured and laid out to the
        // display's size, and its tree is told through its observer.
        private static void LayOut()
        {
            var root = Current?.Window.DecorView;
            if (root == null)
                return;
            try
            {
                root.Measure(View.MeasureSpec.MakeMeasureSpec(Display.Default.Width, MeasureSpecMode.Exactly),
                    View.MeasureSpec.MakeMeasureSpec(Display.Default.Height, MeasureSpecMode.Exactly));
                root.Layout(0, 0, Display.Default.Width, Display.Default.Height);
                root.ViewTreeObserver.DispatchOnGlobalLayout();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        private static bool ProcessStarts()
        {
            bool changed = false;
            StartRequest request;
            while (Context.TryTakeStartRequest(out request))
            {
                changed = true;
                try
                {
                    Start(request);
                }
                catch (Exception e)
                {
                    Report(e);
                }
            }
            return changed;
        }

        private static void Start(StartRequest request)
        {
            var intent = request.Intent;
            var type = intent.ActivityType;
            if (type == null)
            {
                lock (Events)
                    Events.Add("intent: " + intent);
                return;
            }
            if (!typeof(Activity).IsAssignableFrom(type))
                throw new ActivityNotFoundException("No activity " + type.FullName + " to handle " + intent);
            var flags = intent.Flags;
            var existing = Stack.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
            if (existing != null && (flags & (ActivityFlags.ReorderToFront | ActivityFlags.ClearTop)) != 0)
            {
                var previous = Current;
                if ((flags & ActivityFlags.ClearTop) != 0)
                {
                    foreach (var above in Stack.Skip(Stack.IndexOf(existing) + 1).ToList())
                        Destroy(above);
                }
                else
                {
                    Stack.Remove(existing);
                    Stack.Add(existing);
                }
                if (previous != existing && previous != null && Stack.Contains(previous))
                    previous.PerformPause();
                existing.PerformNewIntent(intent);
                existing.PerformResume();
                return;
            }
            if ((flags & ActivityFlags.ClearTask) != 0)
            {
                foreach (var activity in Stack.ToList())
                    Destroy(activity);
            }
            var below = Current;
            below?.PerformPause();
            var created = (Activity)Activator.CreateInstance(type);
            created.Intent = intent;
            var caller = request.Caller as Activity;
            if (request.RequestCode >= 0 && caller != null)
                Callers[created] = new Caller { Activity = caller, RequestCode = request.RequestCode };
            Stack.Add(created);
            created.PerformCreate(null);
            created.PerformStart();
            created.PerformResume();
            below?.PerformStop();
        }

        private static bool ProcessFinishes()
        {
            bool changed = false;
            foreach (var activity in Stack.Where(a => a.IsFinishing).Reverse().ToList())
            {
                changed = true;
                bool wasCurrent = activity == Current;
                Caller caller;
                Callers.TryGetValue(activity, out caller);
                try
                {
                    Destroy(activity);
                    var top = Current;
                    if (caller != null && Stack.Contains(caller.Activity))
                        caller.Activity.PerformActivityResult(caller.RequestCode, activity.ResultCode, activity.ResultData);
                    if (wasCurrent && top != null && !top.IsFinishing)
                    {
                        top.PerformStart();
                        top.PerformResume();
                    }
                }
                catch (Exception e)
                {
                    Report(e);
                }
            }
            return changed;
        }

        private static void Destroy(Activity activity)
        {
            Stack.Remove(activity);
            Callers.Remove(activity);
            activity.PerformPause();
            activity.PerformStop();
            activity.PerformDestroy();
            foreach (var dialog in Dialog.Shown.Where(d => d.Context == activity).ToList())
                dialog.Dismiss();
        }

        // A phone's user allows what the app asks: every requested permission is granted. As on a
        // phone, the prompt pauses the activity, which gets the result and then resumes.
        private static bool AnswerPermissions()
        {
            var current = Current;
            var requested = current?.RequestedPermissions;
            if (requested == null)
                return false;
            foreach (var permission in requested)
                Context.GrantPermission(permission, true);
            try
            {
                current.PerformPause();
                current.PerformRequestPermissionsResult(requested.Select(p => Permission.Granted).ToArray());
                current.PerformResume();
            }
            catch (Exception e)
            {
                Report(e);
            }
            return true;
        }
    }

    // The scheduler of the tasks the app starts from its UI thread (Task.Factory.StartNew and
    // ContinueWith take the current task's scheduler): it runs them on the thread pool and counts
    // those not yet finished.
    internal sealed class AppTaskScheduler : System.Threading.Tasks.TaskScheduler
    {
        private int _inFlight;

        public int InFlightCount
        {
            get { return Volatile.Read(ref _inFlight); }
        }

        protected override void QueueTask(System.Threading.Tasks.Task task)
        {
            Interlocked.Increment(ref _inFlight);
            ThreadPool.UnsafeQueueUserWorkItem(_ =>
            {
                try
                {
                    TryExecuteTask(task);
                }
                finally
                {
                    Interlocked.Decrement(ref _inFlight);
                }
            }, null);
        }

        protected override bool TryExecuteTaskInline(System.Threading.Tasks.Task task, bool taskWasPreviouslyQueued)
        {
            return !taskWasPreviouslyQueued && TryExecuteTask(task);
        }

        protected override IEnumerable<System.Threading.Tasks.Task> GetScheduledTasks()
        {
            return Enumerable.Empty<System.Threading.Tasks.Task>();
        }
    }

    internal sealed class Observer<T> : IObserver<T>
    {
        private readonly Action<T> _next;

        public Observer(Action<T> next)
        {
            _next = next;
        }

        public void OnNext(T value)
        {
            _next(value);
        }

        public void OnError(Exception error)
        {
        }

        public void OnCompleted()
        {
        }
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }
}
