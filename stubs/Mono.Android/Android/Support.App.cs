// Stand-in for the Android support library's Android.Support.V4.App: fragments with their manager and
// the state pager adapter that adds their views to a ViewPager, ActivityCompat and NotificationCompat.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public partial class ActivityCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            if (activity == null)
                throw new ArgumentNullException(nameof(activity));
            activity.RequestPermissions(permissions, requestCode);
        }
    }

    public partial class FragmentActivity
    {
        private FragmentManager _fragmentManager;

        public FragmentActivity()
        {
        }

        public FragmentManager SupportFragmentManager
        {
            get { return _fragmentManager ?? (_fragmentManager = new FragmentManagerImpl(this)); }
        }
    }

    // Keeps the fragments added to one activity; adding one attaches it and makes its view.
    public abstract partial class FragmentManager
    {
        private readonly List<Fragment> _fragments = new List<Fragment>();

        internal FragmentManager(FragmentActivity activity)
        {
            Activity = activity;
        }

        internal FragmentActivity Activity { get; }

        public IList<Fragment> Fragments
        {
            get { return _fragments.ToArray(); }
        }

        internal void AddFragment(Fragment fragment, ViewGroup container)
        {
            if (!_fragments.Contains(fragment))
                _fragments.Add(fragment);
            // Attaching only records the activity; none of Android's OnAttach, OnCreate, OnStart
            // or OnResume callbacks run, and OnCreateView gets null saved state.
            fragment.Attach(Activity);
            fragment.MakeView(container);
        }

        internal void RemoveFragment(Fragment fragment)
        {
            _fragments.Remove(fragment);
            fragment.Detach();
        }
    }

    internal sealed class FragmentManagerImpl : FragmentManager
    {
        public FragmentManagerImpl(FragmentActivity activity)
            : base(activity)
        {
        }
    }

    public partial class Fragment
    {
        private FragmentActivity _activity;

        public Fragment()
        {
        }

        // Null until the fragment is added to an activity and again after it is removed.
        public FragmentActivity Activity
        {
            get { return _activity; }
        }

        public Context Context
        {
            get { return _activity; }
        }

        public Bundle Arguments { get; set; }

        public View View { get; private set; }

        public bool IsAdded { get; private set; }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return null;
        }

        public string GetString(int resId)
        {
            return RequireActivity().GetString(resId);
        }

        public void StartActivity(Intent intent)
        {
            RequireActivity().StartActivity(intent);
        }

        internal void Attach(FragmentActivity activity)
        {
            _activity = activity;
            IsAdded = true;
        }

        internal void MakeView(ViewGroup container)
        {
            if (View == null)
                View = OnCreateView(_activity.LayoutInflater, container, null);
        }

        internal void Detach()
        {
            IsAdded = false;
            View = null;
            _activity = null;
        }

        private FragmentActivity RequireActivity()
        {
            if (_activity == null)
                throw new InvalidOperationException("Fragment " + GetType().Name + " not attached to an activity");
            return _activity;
        }
    }

    // Each page is a fragment: InstantiateItem adds it to the activity's fragment manager and its view
    // to the pager; DestroyItem takes both away again (the fragment is made anew by GetItem next time).
    public abstract partial class FragmentStatePagerAdapter
    {
        private readonly FragmentManager _fragmentManager;

        protected FragmentStatePagerAdapter(FragmentManager fm)
        {
            _fragmentManager = fm ?? throw new ArgumentNullException(nameof(fm));
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            Fragment fragment = GetItem(position);
            // The fragment is added and its view made at once, whereas the support library batches
            // the transaction and commits it in FinishUpdate.
            _fragmentManager.AddFragment(fragment, container);
            if (fragment.View != null && fragment.View.Parent == null)
                container.AddView(fragment.View);
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            var fragment = objectValue as Fragment;
            if (fragment == null)
                return;
            if (fragment.View != null && container != null)
                container.RemoveView(fragment.View);
            // No state is saved for the removed fragment, unlike the support library, which keeps
            // its saved state and hands it back when the page is made again.
            _fragmentManager.RemoveFragment(fragment);
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
        {
            var fragment = objectValue as Fragment;
            return fragment != null && fragment.View != null && ReferenceEquals(fragment.View, view);
        }
    }

    public partial class NotificationCompat
    {
        public partial class Builder
        {
            private string _contentTitle;
            private string _contentText;
            private int _smallIcon;
            private int _progressMax;
            private int _progress;
            private bool _progressIndeterminate;

            public Builder(Context context)
            {
            }

            public Builder SetContentTitle(string title)
            {
                _contentTitle = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _contentText = text;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                _smallIcon = icon;
                return this;
            }

            public Builder SetProgress(int max, int progress, bool indeterminate)
            {
                _progressMax = max;
                _progress = progress;
                _progressIndeterminate = indeterminate;
                return this;
            }

            public Android.App.Notification Build()
            {
                return new Android.App.Notification(_contentTitle, _contentText, _smallIcon, _progressMax, _progress, _progressIndeterminate);
            }
        }
    }
}
