// Stand-in for Mono.Android's Android.OS (main looper, handlers, AsyncTask, Bundle, Build, SystemClock),
// Android.Preferences (shared preferences kept in JSON files) and Android.Runtime (attributes, id manager).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Java.Util.Concurrent;

namespace Android.OS
{
    public static partial class SystemClock
    {
        private static readonly Stopwatch _clock = Stopwatch.StartNew();

        // Milliseconds since this process started; the clock every Handler delay is measured on.
        public static long UptimeMillis()
        {
            // Counts from when this process started, whereas Android's SystemClock.uptimeMillis
            // counts from boot and leaves out deep sleep, so only differences between two readings
            // carry over.
            return _clock.ElapsedMilliseconds;
        }
    }

    public static partial class Build
    {
        public static partial class VERSION
        {
            public static BuildVersionCodes SdkInt
            {
                // Fixed at M in this stub; on Android SdkInt reports the API level of the device
                // the app runs on.
                get { return BuildVersionCodes.M; }
            }
        }
    }

    // The one message queue of the app's UI thread. Nothing runs it by itself: the host drains it on
    // its own thread with RunPending, RunFor or RunUntilIdle, and that thread is then the UI thread.
    public partial class Looper
    {
        private sealed class Message
        {
            public long Due;
            public Action Action;
        }

        private sealed class LooperSynchronizationContext : SynchronizationContext
        {
            private readonly Looper _looper;

            public LooperSynchronizationContext(Looper looper)
            {
                _looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _looper.Enqueue(() => d(state), 0);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                if (_looper.IsCurrentThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    Exception error = null;
                    _looper.Enqueue(() =>
                    {
                        try
                        {
                            d(state);
                        }
                        catch (Exception e)
                        {
                            error = e;
                        }
                        finally
                        {
                            done.Set();
                        }
                    }, 0);
                    done.Wait();
                    if (error != null)
                        ExceptionDispatchInfo.Capture(error).Throw();
                }
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        private static readonly Looper _mainLooper = new Looper();

        private readonly object _lock = new object();
        private readonly List<Message> _queue = new List<Message>();
        private readonly SynchronizationContext _syncContext;
        private volatile Thread _thread;

        private Looper()
        {
            _syncContext = new LooperSynchronizationContext(this);
        }

        public static Looper MainLooper
        {
            get { return _mainLooper; }
        }

        public static Looper MyLooper()
        {
            // Only the main looper exists here, so any other thread gets null; on Android a thread
            // that called Looper.prepare gets its own looper back.
            return _mainLooper.IsCurrentThread ? _mainLooper : null;
        }

        // Makes the calling thread the UI thread for good and installs the looper's
        // SynchronizationContext on it (TaskScheduler.FromCurrentSynchronizationContext then posts here).
        public static void PrepareMainLooper()
        {
            _mainLooper._thread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(_mainLooper._syncContext);
        }

        // True once some thread has prepared or drained the looper.
        public bool IsPrepared
        {
            get { return _thread != null; }
        }

        public bool IsCurrentThread
        {
            get { return _thread == Thread.CurrentThread; }
        }

        // Number of messages waiting, due or not.
        public int PendingCount
        {
            get
            {
                lock (_lock)
                    return _queue.Count;
            }
        }

        internal void Enqueue(Action action, long delayMillis)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));
            lock (_lock)
            {
                var message = new Message
                {
                    Due = SystemClock.UptimeMillis() + Math.Max(0, delayMillis),
                    Action = action
                };
                // After every message due at the same time or earlier: equal times run in post order.
                int index = _queue.Count;
                while (index > 0 && _queue[index - 1].Due > message.Due)
                    index--;
                _queue.Insert(index, message);
                Monitor.PulseAll(_lock);
            }
        }

        // Host: runs, on the calling thread, every message due now (including ones they post that are
        // due now). Returns how many ran.
        public int RunPending()
        {
            return Drain(() => TakeDue());
        }

        // Host: runs the looper for durationMs of real time, waiting for delayed posts and for posts
        // from other threads in between. Returns how many messages ran.
        public int RunFor(int durationMs)
        {
            long end = SystemClock.UptimeMillis() + Math.Max(0, durationMs);
            return Drain(() => TakeDueOrWait(end));
        }

        // Host: runs the looper until the queue is empty and no AsyncTask is in flight, or until maxMs
        // of real time passed. Returns true when it became idle.
        public bool RunUntilIdle(int maxMs)
        {
            long end = SystemClock.UptimeMillis() + Math.Max(0, maxMs);
            Drain(() =>
            {
                while (!IsIdle())
                {
                    long now = SystemClock.UptimeMillis();
                    if (now >= end)
                        return null;
                    // Short waits, so tasks that finish off the looper are noticed too.
                    var action = TakeDueOrWait(Math.Min(end, now + 10));
                    if (action != null)
                        return action;
                }
                return null;
            });
            return IsIdle();
        }

        private bool IsIdle()
        {
            return PendingCount == 0 && AsyncTask.InFlightCount == 0;
        }

        private Action TakeDue()
        {
            lock (_lock)
            {
                if (_queue.Count == 0 || _queue[0].Due > SystemClock.UptimeMillis())
                    return null;
                var message = _queue[0];
                _queue.RemoveAt(0);
                return message.Action;
            }
        }

        // Takes the next due message, waiting for one until `end`; null when `end` passed first.
        private Action TakeDueOrWait(long end)
        {
            lock (_lock)
            {
                while (true)
                {
                    long now = SystemClock.UptimeMillis();
                    if (_queue.Count > 0 && _queue[0].Due <= now)
                    {
                        var message = _queue[0];
                        _queue.RemoveAt(0);
                        return message.Action;
                    }
                    if (now >= end)
                        return null;
                    long wakeAt = _queue.Count > 0 ? Math.Min(end, _queue[0].Due) : end;
                    Monitor.Wait(_lock, (int)Math.Max(1, Math.Min(int.MaxValue, wakeAt - now)));
                }
            }
        }

        private int Drain(Func<Action> next)
        {
            _thread = Thread.CurrentThread;
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(_syncContext);
            int count = 0;
            try
            {
                Action action;
                while ((action = next()) != null)
                {
                    action();
                    count++;
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            return count;
        }
    }

    public partial class Handler
    {
        private readonly Looper _looper;

        /// <summary>
        /// A thread with no looper falls back to the main looper here, whereas Android's
        /// parameterless Handler constructor throws on such a thread.
        /// </summary>
        public Handler()
            : this(Looper.MyLooper() ?? Looper.MainLooper)
        {
        }

        public Handler(Looper looper)
        {
            _looper = looper ?? throw new ArgumentNullException(nameof(looper));
        }

        public Looper Looper
        {
            get { return _looper; }
        }

        public bool Post(Action action)
        {
            _looper.Enqueue(action, 0);
            // Always true in this stub; Android returns false when the looper is quitting and the
            // message is dropped.
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            _looper.Enqueue(action, delayMillis);
            return true;
        }
    }

    public partial class Bundle
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.Ordinal);

        public Bundle()
        {
        }

        public Bundle(Bundle bundle)
        {
            if (bundle != null)
            {
                foreach (var pair in bundle._values)
                    _values[pair.Key] = pair.Value;
            }
        }

        public bool IsEmpty
        {
            get { return _values.Count == 0; }
        }

        // The stored value as it was put (int, bool, string, arrays, Intent...), or null.
        public object Get(string key)
        {
            object value;
            return key != null && _values.TryGetValue(key, out value) ? value : null;
        }

        public int GetInt(string key)
        {
            object value = Get(key);
            return value is int ? (int)value : 0;
        }

        public string GetString(string key)
        {
            return Get(key) as string;
        }

        public void PutInt(string key, int value)
        {
            Put(key, value);
        }

        public void PutString(string key, string value)
        {
            Put(key, value);
        }

        internal void Put(string key, object value)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            _values[key] = value;
        }

        public override string ToString()
        {
            var parts = new List<string>();
            foreach (var pair in _values)
                parts.Add(pair.Key + "=" + Format(pair.Value));
            return "Bundle[{" + string.Join(", ", parts) + "}]";
        }

        internal static string Format(object value)
        {
            if (value == null)
                return "null";
            var array = value as Array;
            if (array != null && !(value is string))
            {
                var items = new List<string>();
                foreach (var item in array)
                    items.Add(Format(item));
                return "[" + string.Join(", ", items) + "]";
            }
            if (value is bool)
                return (bool)value ? "true" : "false";
            return value.ToString();
        }
    }

    // Non-generic task, as the app subclasses it: OnPreExecute runs on the caller, DoInBackground on the
    // thread pool, then OnPostExecute (or OnCancelled) back on the main looper when a host drains it,
    // else on the SynchronizationContext captured at execute time, else inline.
    public abstract partial class AsyncTask
    {
        private static readonly IExecutor _threadPoolExecutor = new ThreadPoolExecutorImpl();
        private static readonly IExecutor _serialExecutor = new SerialExecutorImpl();
        private static int _inFlight;

        private int _state;
        private volatile bool _cancelled;

        protected AsyncTask()
        {
        }

        public static IExecutor ThreadPoolExecutor
        {
            get { return _threadPoolExecutor; }
        }

        // Tasks executed and not yet finished (their OnPostExecute/OnCancelled has not run).
        public static int InFlightCount
        {
            get { return Volatile.Read(ref _inFlight); }
        }

        public bool IsCancelled
        {
            get { return _cancelled; }
        }

        protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params);

        protected virtual void OnPreExecute()
        {
        }

        protected virtual void OnPostExecute(Java.Lang.Object result)
        {
        }

        protected virtual void OnCancelled()
        {
        }

        public bool Cancel(bool mayInterruptIfRunning)
        {
            // Threads are not interrupted: DoInBackground sees IsCancelled and returns early.
            if (Volatile.Read(ref _state) == 2 || _cancelled)
                return false;
            _cancelled = true;
            return true;
        }

        public AsyncTask Execute(params Java.Lang.Object[] @params)
        {
            return ExecuteOnExecutor(_serialExecutor, @params);
        }

        public AsyncTask ExecuteOnExecutor(IExecutor exec, params Java.Lang.Object[] @params)
        {
            if (exec == null)
                throw new ArgumentNullException(nameof(exec));
            // Android throws Java.Lang.IllegalStateException here, with a different message while
            // the task is still running; this stub throws InvalidOperationException with one
            // message for both cases.
            if (Interlocked.CompareExchange(ref _state, 1, 0) != 0)
                throw new InvalidOperationException("Cannot execute task: the task has already been executed (a task can be executed only once)");
            var captured = SynchronizationContext.Current;
            Interlocked.Increment(ref _inFlight);
            try
            {
                OnPreExecute();
            }
            catch
            {
                Interlocked.Decrement(ref _inFlight);
                throw;
            }
            exec.Execute(() => RunInBackground(@params ?? new Java.Lang.Object[0], captured));
            return this;
        }

        private void RunInBackground(Java.Lang.Object[] @params, SynchronizationContext captured)
        {
            Java.Lang.Object result = null;
            ExceptionDispatchInfo error = null;
            try
            {
                if (!_cancelled)
                    result = DoInBackground(@params);
            }
            catch (Exception e)
            {
                error = ExceptionDispatchInfo.Capture(e);
            }

            Action finish = () =>
            {
                // On Android an exception from DoInBackground is raised on the worker thread and
                // neither result callback runs; here it is rethrown on the delivering thread, and
                // the finally block still takes the task out of InFlightCount.
                try
                {
                    // An exception in DoInBackground surfaces where the result would have been delivered.
                    if (error != null)
                        error.Throw();
                    Volatile.Write(ref _state, 2);
                    if (_cancelled)
                        OnCancelled();
                    else
                        OnPostExecute(result);
                }
                finally
                {
                    Interlocked.Decrement(ref _inFlight);
                }
            };

            if (Looper.MainLooper.IsPrepared)
                new Handler(Looper.MainLooper).Post(finish);
            else if (captured != null)
                captured.Post(_ => finish(), null);
            else
                finish();
        }
    }

    internal sealed class ThreadPoolExecutorImpl : Java.Lang.Object, IExecutor
    {
        public void Execute(Action command)
        {
            // Hands each command to the .NET thread pool with no pool size or queue bound of its
            // own, unlike Android's THREAD_POOL_EXECUTOR, which caps its worker threads.
            Task.Run(command);
        }
    }

    // Runs commands one after another, each on the thread pool.
    internal sealed class SerialExecutorImpl : Java.Lang.Object, IExecutor
    {
        private readonly object _lock = new object();
        private Task _tail = Task.CompletedTask;

        public void Execute(Action command)
        {
            lock (_lock)
                _tail = _tail.ContinueWith(_ => command(), TaskScheduler.Default);
        }
    }
}

namespace Android.Preferences
{
    public partial class PreferenceManager
    {
        private const string DefaultName = "default_preferences";

        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            // The context is ignored and every caller shares one JSON file under MyDocuments,
            // whereas Android keeps the default preferences in an XML file named after the
            // context's package.
            return JsonSharedPreferences.Open(DefaultName);
        }
    }

    // Preferences kept in <name>.json under the app's data folder (Environment.SpecialFolder.MyDocuments);
    // one shared instance per file.
    internal sealed class JsonSharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, JsonSharedPreferences> _open = new Dictionary<string, JsonSharedPreferences>(StringComparer.Ordinal);

        private readonly object _lock = new object();
        private readonly string _path;
        private readonly Dictionary<string, object> _values;

        private JsonSharedPreferences(string path)
        {
            _path = path;
            _values = Load(path);
        }

        internal static JsonSharedPreferences Open(string name)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create);
            string path = Path.GetFullPath(Path.Combine(folder, name + ".json"));
            lock (_open)
            {
                JsonSharedPreferences prefs;
                if (!_open.TryGetValue(path, out prefs))
                {
                    prefs = new JsonSharedPreferences(path);
                    _open[path] = prefs;
                }
                return prefs;
            }
        }

        public int GetInt(string key, int defValue)
        {
            lock (_lock)
            {
                object value;
                return key != null && _values.TryGetValue(key, out value) && value is int ? (int)value : defValue;
            }
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        private void Commit(Dictionary<string, object> changes)
        {
            lock (_lock)
            {
                foreach (var pair in changes)
                    _values[pair.Key] = pair.Value;
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                string temp = _path + ".tmp";
                File.WriteAllText(temp, JsonSerializer.Serialize(_values));
                File.Move(temp, _path, true);
            }
        }

        private static Dictionary<string, object> Load(string path)
        {
            var values = new Dictionary<string, object>(StringComparer.Ordinal);
            if (!File.Exists(path))
                return values;
            var stored = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path));
            if (stored == null)
                return values;
            foreach (var pair in stored)
            {
                switch (pair.Value.ValueKind)
                {
                    case JsonValueKind.Number:
                        int number;
                        if (pair.Value.TryGetInt32(out number))
                            values[pair.Key] = number;
                        else
                            values[pair.Key] = pair.Value.GetDouble();
                        break;
                    case JsonValueKind.String:
                        values[pair.Key] = pair.Value.GetString();
                        break;
                    case JsonValueKind.True:
                    case JsonValueKind.False:
                        values[pair.Key] = pair.Value.GetBoolean();
                        break;
                }
            }
            return values;
        }

        // Changes are kept here until Apply writes them to the preferences and the file.
        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly JsonSharedPreferences _owner;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>(StringComparer.Ordinal);

            public Editor(JsonSharedPreferences owner)
            {
                _owner = owner;
            }

            public ISharedPreferencesEditor PutInt(string key, int value)
            {
                _changes[key] = value;
                return this;
            }

            public void Apply()
            {
                // Writes the file before returning, while Android's apply updates memory at once
                // and writes to disk in the background.
                _owner.Commit(_changes);
                _changes.Clear();
            }
        }
    }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public partial class GeneratedEnumAttribute
    {
    }

    public partial class ResourceIdManager
    {
        // The app's Resource classes call this from their static constructors; ids are fixed here.
        public static void UpdateIdValues()
        {
        }
    }
}
