/*
 * Runs the shared detail screen for a place: it binds the header image, favourite, share, review,
 * contact and mini-map controls, and turns horizontal flings into photo or item navigation.
 * Derived activities fill the protected Item* fields, call SetMainContentView at the end of their
 * own setup, and override ShowCurrentItem to reload the fields and call UpdateUi. A
 * BackgroundWorker polls the scroll offset every 200 ms and posts SetActionbarStyle to the UI
 * thread whenever it changes. OnDestroy cancels that worker under the same lock it polls with.
 * Views are looked up once through GetViewById and kept in a dictionary that is disposed on
 * destroy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Droid.AsyncTasks;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.Dialogs;
using AthensGuide.Helpers;
using OsmSharp.Android.UI;
using OsmSharp.Android.UI.Controls;
using OsmSharp.Math.Geo;
using Uri = Android.Net.Uri;

namespace AthensGuide.Droid.Activities
{
    using Helpers = AthensGuide.Droid.Helpers;
    using Constants = AthensGuide.Droid.Data.Constants;

    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class DetailsActivityBase : NavDrawerActivityBase, GestureDetector.IOnGestureListener
    {
        /// <summary>
        /// Passed to StartActivityForResult in WriteReview and checked again in OnActivityResult,
        /// so both sites must use this same value.
        /// </summary>
        private const int WriteReviewRequestCode = 1;
        private static readonly Color ActionbarColorTrans = Color.ParseColor("#00000000");
        /// <summary>
        /// Background applied when the action bar turns visible; derived classes can replace it
        /// through SetActionbarColor.
        /// </summary>
        private Color _actionbarColor = Color.ParseColor("#01AEF0");
        private GestureDetector _gestureDetector;
        private ScrollView _scrollView;
        /// <summary>
        /// Polls the scroll position, and also serves as the lock object shared by the worker
        /// thread and OnDestroy.
        /// </summary>
        private BackgroundWorker _scrollCheckWorker;
        /// <summary>
        /// Measured after layout in UpdateUi; added to _imageHeight, it gives the scroll threshold
        /// at which the action bar appears.
        /// </summary>
        private int _titleHeight;
        private int _screenWidth;
        /// <summary>
        /// Starts from a dimension resource and is replaced by the measured image height once the
        /// image is laid out; used for the action bar threshold and for the photo-or-item decision
        /// in OnFling.
        /// </summary>
        private int _imageHeight;
        /// <summary>
        /// Last state applied by SetActionbarStyle, so views are only changed on a transition and
        /// not on every poll.
        /// </summary>
        private bool _isActionbarVisible;
        private MapView _mapView;
        private MapMarker _pointMarker;
        /// <summary>
        /// True while the base map layer is loaded; SetupMiniMap recomputes it whenever
        /// connectivity differs from _connectionStatus.
        /// </summary>
        private bool _shouldShowMap;
        /// <summary>
        /// Connectivity at the time the base layer was last loaded.
        /// </summary>
        private bool _connectionStatus;
        /// <summary>
        /// Cache behind GetViewById, keyed by resource id; its views are disposed in OnDestroy.
        /// </summary>
        private readonly Dictionary<int, View> _uiViews = new Dictionary<int, View>();

        /// <summary>
        /// Ids of the items the user can swipe through; ItemIndex is the current position and is
        /// wrapped by ChangeItem.
        /// </summary>
        protected int[] ItemIds;
        protected int ItemIndex;
        protected int ItemId;
        protected string ItemTitle;
        protected string ItemFullDescr;
        protected List<Favourite> ItemKindFavorites;
        protected Constants.PointType ItemKind;
        protected int ItemReviews;
        protected string ItemUrl;
        protected string ItemBookingUrl;
        protected string ItemAddress;
        protected string ItemPhone;
        protected string ItemEmail;
        protected string ItemLongitude;
        protected string ItemLatitude;
        protected Photo ItemPhoto;
        /// <summary>
        /// -1 means the main ItemPhoto is shown, and 0 to ExtraPhotos.Count - 1 selects an extra
        /// photo.
        /// </summary>
        protected int CurrentPhotoIndex = -1;
        protected List<Photo> ExtraPhotos;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The activity itself is the gesture listener, so flings reach OnFling below.
            _gestureDetector = new GestureDetector(this);
        }

        /// <summary>
        /// Should be called at the end of the overrided method in a deriving class
        /// </summary>
        protected override void SetMainContentView(int layoutResourceId)
        {
            // Screen width is the target width when bitmaps are decoded for the header image.
            var screenSize = new Point();
            WindowManager.DefaultDisplay.GetSize(screenSize);
            _screenWidth = screenSize.X;
            _imageHeight = (int)Resources.GetDimension(Resource.Dimension.placeFullImageSize);

            // The base call must run first because the lookups below need the inflated layout.
            base.SetMainContentView(layoutResourceId);

            var image = GetViewById(Resource.Id.imageInfoDetailsImage);
            // Height is zero until the view has been laid out, so the measured value is read in a
            // posted callback after the layout pass.
            image.Post(() =>
            {
                _imageHeight = image.Height;
            });

            FindViewById(Resource.Id.mapFullscreen).Visibility = ViewStates.Gone;
            _scrollView = FindViewById<ScrollView>(Resource.Id.scrollViewDetails);

            BottomMenuBindings();
            UiBindings();

            // Snapshot that SetupMiniMap compares against to decide whether the base layer must be
            // reloaded.
            _connectionStatus = Helpers.IsOnline(this);
            // Cancellation support is required because the worker loops until OnDestroy calls
            // CancelAsync.
            _scrollCheckWorker = new BackgroundWorker { WorkerSupportsCancellation = true };
            _scrollCheckWorker.DoWork += CheckScrollWork;
            _scrollCheckWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Pauses the map when the activity stops, then forces a full garbage collection across all
        /// generations.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            _mapView.Pause();
            GC.Collect(GC.MaxGeneration);
        }

        protected override void OnPause()
        {
            base.OnPause();
            _mapView.Pause();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Both OnPause and OnStop pause the map, so resuming is guarded by IsPaused.
            if (_mapView.IsPaused)
                _mapView.Resume();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Taking the lock waits out any poll in progress before cancellation is flagged; later
            // iterations see CancellationPending under the lock and stop reading _scrollView,
            // which is disposed at the end of this method.
            lock (_scrollCheckWorker)
                _scrollCheckWorker.CancelAsync();

            // Disposes every cached view, then clears the cache so no disposed view can be handed
            // out again.
            foreach (var v in _uiViews)
                v.Value.Dispose();
            _uiViews.Clear();

            if (_mapView != null)
            {
                MapHelpers.DisposeMapView(_mapView);
                _mapView = null;
            }

            _gestureDetector.Dispose();
            _scrollView.Dispose();
        }

        /// <summary>
        /// ChangeItem calls this after moving ItemIndex. The base version does nothing, so without
        /// an override a swipe only changes the index and the scroll position.
        /// </summary>
        protected virtual void ShowCurrentItem()
        {
        }

        /// <summary>
        /// Binds every tap handler once, after the layout is set, and decides from the base layer
        /// load whether the mini-map is shown at all.
        /// </summary>
        private void UiBindings()
        {
            using (var backView = FindViewById(Resource.Id.viewImageInfoBack))
                backView.Click += (sender, args) => Finish();

            // share button click operator
            using (var detailsShareImage = FindViewById(Resource.Id.imageInfoDetailsShare))
                detailsShareImage.Click += (sender, args) => ShareItem();

            // favorite button click operator
            using (var detailsFavoriteImage = FindViewById(Resource.Id.imageInfoDetailsFavorite))
                detailsFavoriteImage.Click += (sender, args) => FavoriteClicked();

            using (var buttonExtraPhotosRefresh = FindViewById(Resource.Id.buttonExtraPhotosRefresh))
                buttonExtraPhotosRefresh.Click += (sender, args) => DownloadExtraPhotos();

            // The book-now button exists only in some layouts, hence the null check.
            using (var detailsBookNow = FindViewById(Resource.Id.buttonDetailsBookNow))
                if (detailsBookNow != null)
                    detailsBookNow.Click += (sender, args) => BookNow();

            _mapView = FindViewById<MapView>(Resource.Id.mapDetails);

            _mapView.MapTapEvent += args =>
            {
                ShowMap();
            };

            // The result of loading the base layer both sets _shouldShowMap and toggles the map
            // container.
            if (MapHelpers.LoadBaseLayer(this, _mapView))
            {
                _shouldShowMap = true;
                ShowMiniMap();
            }
            else
            {
                _shouldShowMap = false;
                HideMiniMap();
            }

            // review click
            ReviewButtonBindings();

            // description click
            using (var descriptionMore = FindViewById(Resource.Id.textMoreDetailsDescr))
                descriptionMore.Click += (sender, args) => DescriptionShowMore();

            ContactButtonBindings();
        }

        private void ReviewButtonBindings()
        {
            using (var textReview = FindViewById(Resource.Id.detailsReview))
                if (textReview != null)
                    textReview.Click += (sender, args) => ShowReviews();

            using (var detailsReviewImage = FindViewById(Resource.Id.imageDetailsReviewIcon))
                if (detailsReviewImage != null)
                    detailsReviewImage.Click += (sender, args) => WriteReview();
        }

        private void ContactButtonBindings()
        {
            // The call row's behaviour is fixed when it is bound: without a telephony service or
            // with a SIM that is not ready, a tap only shows a toast instead of opening the
            // dialer.
            var contactCallView = FindViewById(Resource.Id.relativeContactCall);
            if (contactCallView != null)
            {
                var telephonyManager = (TelephonyManager)GetSystemService(TelephonyService);
                if (telephonyManager == null ||
                    (telephonyManager.SimState != SimState.Ready))
                {
                    contactCallView.Click += (sender, args) =>
                    {
                        Toast.MakeText(this, GetString(Resource.String.NoMapClient), ToastLength.Short).Show();
                    };
                }
                else
                {
                    contactCallView.Click += (sender, args) => CallItem();
                }
            }

            var contactEmailView = FindViewById(Resource.Id.relativeContactEmail);
            if (contactEmailView != null)
                contactEmailView.Click += (sender, args) => EmailItem();
            var contactWebsiteView = FindViewById(Resource.Id.relativeContactWebsite);
            if (contactWebsiteView != null)
                contactWebsiteView.Click += (sender, args) => WebVisitItem();
            var contactDirectionsView = FindViewById(Resource.Id.relativeContactDirection);
            if (contactDirectionsView != null)
                contactDirectionsView.Click += (sender, args) => ShowDirectionsToItem();
        }

        private void BookNow()
        {
            // Empty or null booking URL shows a toast and stops here.
            if (String.IsNullOrEmpty(ItemBookingUrl))
            {
                Toast.MakeText(this, GetString(Resource.String.NoBookUrlFound), ToastLength.Short).Show();
                return;
            }

            try
            {
                if (ItemBookingUrl.StartsWith("www"))
                    ItemBookingUrl = "http://" + ItemBookingUrl;

                var urlM = Uri.Parse(ItemBookingUrl);
                var intent = new Intent(Intent.ActionView, urlM);
                StartActivity(intent);
            }
            catch (Exception)
            {
                // Any failure to parse or start the browser, such as no activity handling the URI,
                // ends in a toast.
                Toast.MakeText(this, GetString(Resource.String.NoUrlFound), ToastLength.Short).Show();
            }
        }

        private void CallItem()
        {
            if (String.IsNullOrEmpty(ItemPhone))
            {
                Toast.MakeText(this, GetString(Resource.String.NoPhoneFound), ToastLength.Short).Show();
                return;
            }
            Uri phoneI = Uri.Parse("tel:" + ItemPhone);
            // ActionDial only opens the dialer with the number filled in; the user still places
            // the call.
            var intent = new Intent(Intent.ActionDial, phoneI);
            StartActivity(intent);
        }

        private void EmailItem()
        {
            if (String.IsNullOrEmpty(ItemEmail))
            {
                Toast.MakeText(this, GetString(Resource.String.NoEmailFound), ToastLength.Short).Show();
                return;
            }

            // The address is supplied both as an extra and as a mailto URI, and the type limits
            // the chooser to mail apps.
            var intent = new Intent(Intent.ActionSend);
            intent.PutExtra(Intent.ExtraEmail, new[] { ItemEmail });
            intent.SetData(Uri.Parse("mailto:" + ItemEmail));
            intent.SetType("message/rfc822");

            try
            {
                StartActivity(intent);
            }
            catch (Exception)
            {
                // Starting the intent fails when no installed app handles it, and that failure is
                // reported with a toast.
                Toast.MakeText(this, GetString(Resource.String.NoEmailClient), ToastLength.Short).Show();
            }
        }

        private void WebVisitItem()
        {
            if (String.IsNullOrEmpty(ItemUrl))
            {
                Toast.MakeText(this, GetString(Resource.String.NoUrlFound), ToastLength.Short).Show();
                return;
            }

            try
            {
                if (ItemUrl.StartsWith("www"))
                    ItemUrl = "http://" + ItemUrl;

                var urlM = Uri.Parse(ItemUrl);
                var intent = new Intent(Intent.ActionView, urlM);
                StartActivity(intent);
            }
            catch (Exception)
            {
                Toast.MakeText(this, GetString(Resource.String.NoUrlFound), ToastLength.Short).Show();
            }
        }

        private void ShareItem()
        {
            // Unlike WebVisitItem, a whitespace-only URL is also rejected, because the URL is the
            // only text that gets shared.
            if (String.IsNullOrWhiteSpace(ItemUrl))
            {
                Toast.MakeText(this, GetString(Resource.String.NoUrlFound), ToastLength.Short).Show();
                return;
            }

            var intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            intent.PutExtra(Intent.ExtraTitle, ItemTitle);
            intent.PutExtra(Intent.ExtraSubject, ItemTitle);
            intent.PutExtra(Intent.ExtraText, ItemUrl);

            // A chooser is shown even when one app could handle the share.
            StartActivity(Intent.CreateChooser(intent, GetString(Resource.String.SelectShareMethod)));
        }

        private void ShowDirectionsToItem()
        {
            // Only checks that both coordinates are present; their numeric form is not validated
            // here.
            if (String.IsNullOrWhiteSpace(ItemLongitude) ||
                String.IsNullOrWhiteSpace(ItemLatitude))
            {
                Toast.MakeText(this, GetString(Resource.String.InvalidCoords), ToastLength.Short).Show();
                return;
            }

            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(GetString(Resource.String.DirectionMsg));
            builder.SetPositiveButton(GetString(Resource.String.SiteName), (sender, args) =>
            {
                // The destination is latitude then longitude, inserted exactly as the strings are
                // stored.
                var uriM = Uri.Parse(String.Format("http://maps.google.com/maps?daddr={0},{1}", ItemLatitude, ItemLongitude));
                var intent = new Intent(Intent.ActionView, uriM);
                try
                {
                    StartActivity(intent);
                }
                catch (Exception)
                {
                    Toast.MakeText(this, GetString(Resource.String.NoMapClient), ToastLength.Short).Show();
                }
            });
            // The negative button only dismisses the dialog.
            builder.SetNegativeButton(GetString(Resource.String.No), (sender, args) => { });
            builder.Create().Show();
        }

        private void ShowReviews()
        {
            // Reviews are read online, so the method returns early when there is no connection.
            if (!Helpers.IsOnline(this, GetString(Resource.String.ConnectionRequired)))
                return;

            var intent = new Intent(this, typeof(DialogReviews));
            intent.PutExtra(Constants.Extras.ItemIndex, ItemId);
            intent.PutExtra(Constants.Extras.ItemTypes, (int)ItemKind);
            StartActivity(intent);
        }

        private void WriteReview()
        {
            if (!DataManager.Instance.IsUserLoggedIn)
            {
                Helpers.ShowError(this, GetString(Resource.String.LoginRequiredForAction));
                return;
            }

            // Writing a review requires a logged-in user, which is checked above.
            var intent = new Intent(this, typeof(DialogWriteReview));
            intent.PutExtra(Constants.Extras.ItemId, ItemId);
            intent.PutExtra(Constants.Extras.ItemTypes, (int)ItemKind);
            // The result from DialogWriteReview activity will call "OnActivityResult" later on
            StartActivityForResult(intent, WriteReviewRequestCode);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Only a successful write-review result with the Result extra set to true counts. The
            // local count is incremented instead of fetching reviews again.
            if (requestCode == WriteReviewRequestCode &&
                resultCode == Result.Ok &&
                data.GetBooleanExtra(Constants.Extras.Result, false))
            {
                ItemReviews++;
                UpdateReviewsUi();
            }
        }

        /// <summary>
        /// Centres the mini-map on the item's coordinates and returns true when the map is shown,
        /// or hides it and returns false when the coordinates fall outside the map or no base layer
        /// is loaded.
        /// </summary>
        protected bool SetupMiniMap(string lat, string lon, Constants.PointType markerType)
        {
            var coords = MapHelpers.LatLonToCoordinate(lat, lon);
            MapHelpers.InitializeMapView(_mapView);

            var isConnectionAvailable = Helpers.IsOnline(this);
            // The base layer is reloaded only when connectivity has changed since the last load,
            // for example after going from offline to online.
            if (_connectionStatus != isConnectionAvailable)
            {
                _shouldShowMap = MapHelpers.LoadBaseLayer(this, _mapView);
                _connectionStatus = isConnectionAvailable;
            }

            if (MapHelpers.CoordInMap(coords) && _shouldShowMap)
            {
                ShowMiniMap();
                // The marker is created once and moved on later calls, so swiping between items
                // never stacks markers or adds a second click handler.
                if (_pointMarker == null)
                {
                    _pointMarker = MapHelpers.AddPointMarker(this, _mapView, markerType, coords);
                    _pointMarker.View.Click += (sender, args) => ShowMap();
                }
                else
                {
                    _pointMarker.Location = coords;
                }

                MapHelpers.CenterMap(_mapView, coords);

                return true;
            }

            HideMiniMap();

            return false;
        }

        private void HideMiniMap()
        {
            FindViewById<RelativeLayout>(Resource.Id.mapRelativeLayout).Visibility = ViewStates.Gone;
        }

        private void ShowMiniMap()
        {
            FindViewById<RelativeLayout>(Resource.Id.mapRelativeLayout).Visibility = ViewStates.Visible;
        }

        private void ShowExtraPhoto(bool next)
        {
            if (ExtraPhotos == null)
                return;

            // Cycles through the extra photos with the main photo included. For example, with 3
            // extras, index 2 plus next gives 3, which wraps to -1 (the main photo); index -1 plus
            // previous gives -2, which wraps to 2.
            CurrentPhotoIndex += next ? 1 : -1;

            if (CurrentPhotoIndex >= ExtraPhotos.Count)
                CurrentPhotoIndex = -1;
            if (CurrentPhotoIndex < -1)
                CurrentPhotoIndex = ExtraPhotos.Count - 1;

            var image = GetViewById(Resource.Id.imageInfoDetailsImage) as ImageView;
            var photo = CurrentPhotoIndex == -1 ? ItemPhoto : ExtraPhotos[CurrentPhotoIndex];
            Helpers.ClearImageviewBitmap(image);
            // The bitmap is decoded at screen width and the measured image height, with a default
            // drawable resource passed along.
            using (var bitmap = Helpers.GetBitmapFromPhoto(Resources, photo, _screenWidth, _imageHeight, false, Resource.Drawable.DefaultDetailsBackground))
                image?.SetImageBitmap(bitmap);

            UpdateExtraPhotosUi();
        }

        private void DownloadExtraPhotos()
        {
            // On completion the database read runs on a worker task, and only the view update is
            // posted back to the UI thread.
            var downloadExtraPhotos = new DownloadExtraPhotosTasks(this, ItemKind, ItemId,
                DataManager.Instance.SelectedLanguage.LanguageId,
                () =>
                {
                    Task.Factory.StartNew(() =>
                    {
                        RetrieveExtraPhotos();
                        RunOnUiThread(UpdateExtraPhotosUi);
                    });
                });

            downloadExtraPhotos.ExecuteOnExecutor(AsyncTask.ThreadPoolExecutor);
        }

        private void DescriptionShowMore()
        {
            var textViewDescription = (TextView)GetViewById(Resource.Id.textDetailsDescr);
            // Equal lengths mean the full text is on screen, so the tap collapses it; any other
            // length means it was shortened, so the tap expands it.
            if (textViewDescription.Text.Length == ItemFullDescr.Length)
            {
                textViewDescription.Text = Helpers.ElipsizeText(ItemFullDescr);
                ((TextView)GetViewById(Resource.Id.textMoreDetailsDescr)).Text = GetString(Resource.String.ReadMore);
            }
            else
            {
                textViewDescription.Text = ItemFullDescr;
                ((TextView)GetViewById(Resource.Id.textMoreDetailsDescr)).Text = GetString(Resource.String.ReadLess);
            }
        }

        private void FavoriteClicked()
        {
            // Toggles the stored favourite, then reloads the list filtered by this item kind so
            // the icon reflects the stored state and not a guess.
            if (ItemKindFavorites.Any(i => i.ObjectId == ItemId))
                DataManager.Instance.RemoveFromFavorites(ItemId, ItemKind);
            else
                DataManager.Instance.AddToFavorites(ItemId, ItemKind);

            ItemKindFavorites = DataManager.Instance.GetFavorites()
                .Where(f => f.ObjectType == (int)ItemKind).ToList();
            var drawable = ItemKindFavorites.Any(i => i.ObjectId == ItemId)
                ? Resource.Drawable.ImageFavouriteChecked
                : Resource.Drawable.ImageFavouriteUnchecked;
            ((ImageView)GetViewById(Resource.Id.imageInfoDetailsFavorite)).SetBackgroundResource(drawable);
        }

        private void ChangeItem(bool next)
        {
            // With a single item there is nothing to swipe to.
            if (ItemIds.Length == 1)
                return;

            // Wraps at both ends. For example, with 5 items, index 4 plus next gives 0, and index
            // 0 plus previous gives 4.
            ItemIndex += next ? 1 : -1;

            if (ItemIndex >= ItemIds.Length)
                ItemIndex = 0;
            else if (ItemIndex < 0)
                ItemIndex = ItemIds.Length - 1;

            ShowCurrentItem();
            // SmoothScrollTo animates, so ScrollY may not be 0 yet when the style is re-evaluated;
            // the polling worker catches the later change.
            _scrollView.SmoothScrollTo(0, 0);
            SetActionbarStyle();
        }

        private void SetActionbarStyle()
        {
            // For example, a 600 px image and an 80 px title give a threshold of 680, so a scroll
            // of 700 shows the bar and 600 hides it.
            var showActionBar = _scrollView.ScrollY > _imageHeight + _titleHeight;

            if (showActionBar && !_isActionbarVisible)
            {
                ((LinearLayout)GetViewById(Resource.Id.actionbarView)).SetGravity(GravityFlags.CenterVertical);
                GetViewById(Resource.Id.actionbarTitle).Visibility = ViewStates.Visible;
                GetViewById(Resource.Id.actionbarView).SetBackgroundColor(_actionbarColor);
            }
            else if (!showActionBar && _isActionbarVisible)
            {
                ((LinearLayout)GetViewById(Resource.Id.actionbarView)).SetGravity(GravityFlags.NoGravity);
                GetViewById(Resource.Id.actionbarTitle).Visibility = ViewStates.Invisible;
                GetViewById(Resource.Id.actionbarView).SetBackgroundColor(ActionbarColorTrans);
            }

            _isActionbarVisible = showActionBar;
        }

        /// <summary>
        /// Shows or removes the extra-photos strip; Gone also frees its layout space.
        /// </summary>
        protected void ToggleExtraPhotos(bool enable)
        {
            FindViewById<LinearLayout>(Resource.Id.linearExtraPhotos).Visibility = enable ? ViewStates.Visible : ViewStates.Gone;
        }

        protected void SetActionbarColor(Color color)
        {
            _actionbarColor = color;
        }

        protected void RetrieveReviews()
        {
            // Get reviews
            List<Review> reviews = null;
            // Online, the fetched reviews overwrite the local copy. Offline, or when the fetch
            // returns null, the stored reviews are read instead.
            if (Helpers.IsOnline(this))
                reviews = RestWebServices.GetReviews(ItemId, ItemKind);

            using (var database = SqlConnection.GetDatabase())
            {
                if (reviews != null)
                    database.UpsertReviews(reviews, ItemId, ItemKind);
                else
                    reviews = database.GetReviews(ItemId, ItemKind).ToList();
            }

            // The count is the only value kept; UpdateReviewsUi formats it.
            ItemReviews = reviews.Count;
        }

        protected void UpdateReviewsUi()
        {
            var textReview = GetViewById(Resource.Id.detailsReview) as TextView;
            if (textReview == null)
                return;

            // The singular resource is used only for exactly one review; zero and all other counts
            // use the plural.
            var reviewFormat = ItemReviews == 1 ? GetString(Resource.String.Review) : GetString(Resource.String.Reviews);
            textReview.Text = string.Format(reviewFormat, ItemReviews);
        }

        protected void RetrieveExtraPhotos()
        {
            // The photo list is replaced, so the index returns to the main photo to stay inside
            // the new range.
            CurrentPhotoIndex = -1;
            using (var database = SqlConnection.GetDatabase())
                ExtraPhotos = database.GetExtraPhotos(ItemKind, ItemId).ToList();
        }

        protected void UpdateExtraPhotosUi()
        {
            // With no extra photos, the refresh button and progress indicator stay visible and the
            // counter and back view are hidden.
            var hasExtraPhotos = ExtraPhotos != null && ExtraPhotos.Any();

            GetViewById(Resource.Id.buttonExtraPhotosRefresh).Visibility = hasExtraPhotos ? ViewStates.Gone : ViewStates.Visible;
            GetViewById(Resource.Id.progressExtraPhotos).Visibility = hasExtraPhotos ? ViewStates.Gone : ViewStates.Visible;
            GetViewById(Resource.Id.viewExtraPhotosBack).Visibility = hasExtraPhotos ? ViewStates.Visible : ViewStates.Gone;

            var textViewPhoto = (TextView)GetViewById(Resource.Id.textExtraPhotosCount);
            textViewPhoto.Visibility = hasExtraPhotos ? ViewStates.Visible : ViewStates.Gone;
            if (hasExtraPhotos)
            {
                // The counter counts the main photo as the first one. For example, with 3 extras,
                // index -1 shows "1 of 4" and index 1 shows "3 of 4".
                var currentIndex = CurrentPhotoIndex < 0 ? 1 : CurrentPhotoIndex + 2;
                textViewPhoto.Text = string.Format(GetString(Resource.String.CurrentFormatOfTotal), currentIndex, ExtraPhotos.Count + 1);
            }
        }

        protected void UpdateUi()
        {
            var title = (TextView)GetViewById(Resource.Id.actionbarTitle);
            title.SetText(ItemTitle, TextView.BufferType.Spannable);
            // The title height is read after layout, just like the image height.
            title.Post(() => _titleHeight = title.Height);

            var image = GetViewById(Resource.Id.imageInfoDetailsImage) as ImageView;
            Helpers.ClearImageviewBitmap(image);
            // The header bitmap is decoded here with a fixed height of 200.
            using (var bitmap = Helpers.GetBitmapFromPhoto(Resources, ItemPhoto, _screenWidth, 200, false, Resource.Drawable.DefaultDetailsBackground))
                image?.SetImageBitmap(bitmap);
            UpdateExtraPhotosUi();

            var favorite = ItemKindFavorites.Any(f => f.ObjectId == ItemId);
            ((ImageView)GetViewById(Resource.Id.imageInfoDetailsFavorite)).SetBackgroundResource(favorite ? Resource.Drawable.ImageFavouriteChecked : Resource.Drawable.ImageFavouriteUnchecked);

            ((TextView)GetViewById(Resource.Id.textInfoDetailsTitle)).Text = ItemTitle;
            UpdateReviewsUi();

            ((TextView)GetViewById(Resource.Id.textMoreDetailsDescr)).Text = GetString(Resource.String.ReadMore);
            // The "more" link is shown only when ElipsizeText actually shortened the description;
            // an empty result hides the whole description block.
            var descriptionText = Helpers.ElipsizeText(ItemFullDescr);
            if (!string.IsNullOrEmpty(descriptionText))
            {
                GetViewById(Resource.Id.fullDescrText).Visibility = ViewStates.Visible;
                ((TextView)GetViewById(Resource.Id.textDetailsDescr)).SetText(descriptionText, TextView.BufferType.Spannable);
                if (descriptionText.Length == ItemFullDescr.Length)
                {
                    GetViewById(Resource.Id.textMoreDetailsDescr).Visibility = ViewStates.Gone;
                }
                else
                {
                    GetViewById(Resource.Id.textMoreDetailsDescr).Visibility = ViewStates.Visible;
                }
            }
            else
            {
                GetViewById(Resource.Id.fullDescrText).Visibility = ViewStates.Gone;
            }

            // The contact block stays hidden unless at least one of address, phone, email, website
            // or directions is shown.
            var hideContact = true;

            // set contact info
            if (String.IsNullOrEmpty(ItemAddress))
            {
                GetViewById(Resource.Id.linearContactAddress).Visibility = ViewStates.Gone;
            }
            else
            {
                GetViewById(Resource.Id.linearContactAddress).Visibility = ViewStates.Visible;
                ((TextView)GetViewById(Resource.Id.textContactDirections)).Text = ItemAddress;
                hideContact = false;
            }
            if (String.IsNullOrEmpty(ItemPhone))
            {
                GetViewById(Resource.Id.linearContactCall).Visibility = ViewStates.Gone;
            }
            else
            {
                GetViewById(Resource.Id.linearContactCall).Visibility = ViewStates.Visible;
                ((TextView)GetViewById(Resource.Id.textContactCall)).Text = ItemPhone;
                hideContact = false;
            }
            if (String.IsNullOrEmpty(ItemEmail))
            {
                GetViewById(Resource.Id.linearContactEmail).Visibility = ViewStates.Gone;
            }
            else
            {
                GetViewById(Resource.Id.linearContactEmail).Visibility = ViewStates.Visible;
                ((TextView)GetViewById(Resource.Id.textContactEmail)).Text = ItemEmail;
                hideContact = false;
            }
            if (String.IsNullOrEmpty(ItemUrl))
            {
                GetViewById(Resource.Id.relativeContactWebsite).Visibility = ViewStates.Gone;
            }
            else
            {
                GetViewById(Resource.Id.relativeContactWebsite).Visibility = ViewStates.Visible;
                ((TextView)GetViewById(Resource.Id.textContactWebsite)).Text = ItemUrl;
                hideContact = false;
            }

            double longitude;
            double latitude;
            // show map link if there is a location on the map
            if (double.TryParse(ItemLongitude, NumberStyles.Any, CultureInfo.InvariantCulture, out longitude) &&
                double.TryParse(ItemLatitude, NumberStyles.Any, CultureInfo.InvariantCulture, out latitude) &&
                MapHelpers.CoordInMap(new GeoCoordinate(latitude, longitude)))
            {
                GetViewById(Resource.Id.relativeContactDirection).Visibility = ViewStates.Visible;
                hideContact = false;
            }
            else
            {
                GetViewById(Resource.Id.relativeContactDirection).Visibility = ViewStates.Gone;
            }

            var contactGeneralLinear = FindViewById(Resource.Id.linearInfoDetailsContactGeneral);
            contactGeneralLinear.Visibility = hideContact ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Results are cached per id; a null lookup is not cached, so it is retried on the next
        /// call.
        /// </summary>
        protected View GetViewById(int resourceId)
        {
            View view;
            if (!_uiViews.TryGetValue(resourceId, out view))
            {
                view = FindViewById(resourceId);
                if (view != null)
                    _uiViews.Add(resourceId, view);
            }
            return view;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Feeds the detector but never reports the event as consumed.
            _gestureDetector.OnTouchEvent(e);
            return false;
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // Children get every event first, then the detector sees it too, and the detector's
            // result is returned whatever the children did.
            base.DispatchTouchEvent(ev);
            return _gestureDetector.OnTouchEvent(ev);
        }

        public bool OnDown(MotionEvent e)
        {
            // Returning true on down lets the detector keep tracking the gesture so it can report
            // a fling.
            return true;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            // A fling counts only if it moved at least 50 px horizontally and more horizontally
            // than vertically.
            const float minSwipeDistance = 50;
            var diffX = Math.Abs(e2.GetX() - e1.GetX());
            var diffY = Math.Abs(e2.GetY() - e1.GetY());

            if (Math.Abs(diffX) > Math.Abs(diffY) && 
                diffX >= minSwipeDistance)
            {
                var toLeft = e2.GetX() < e1.GetX();

                // swipe from left to right, open drawer, regardless
                if (!toLeft &&
                    e1.GetX() < 20 && 
                    !IsDrawerOpen())
                {
                    return true;
                }

                // swipe from right to left and drawer is open, open drawer, regardless
                if (toLeft && IsDrawerOpen())
                {
                    return true;
                }

                // This is the part of the photo still on screen. For example, with a 600 px image
                // scrolled by 250, a fling with both points above y 350 changes the photo, and any
                // other fling changes the item. A leftward fling moves to the next one.
                var photoHeight = _imageHeight - _scrollView.ScrollY;
                if (!IsDrawerVisible())
                {
                    if (e2.GetY() < photoHeight && e1.GetY() < photoHeight)
                        ShowExtraPhoto(toLeft);
                    else
                        ChangeItem(toLeft);
                }
            }
            return true;
        }

        public void OnLongPress(MotionEvent e)
        {
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return true;
        }

        public void OnShowPress(MotionEvent e)
        {
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            return true;
        }

        /// <summary>
        /// Runs on the worker thread; it reads ScrollY under the lock and leaves every view change
        /// to the UI thread.
        /// </summary>
        private void CheckScrollWork(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            int currentScrollY;
            // Sets the starting value so the first poll only reacts to an actual change.
            lock (_scrollCheckWorker)
                currentScrollY = _scrollCheckWorker.CancellationPending ? 0 : _scrollView.ScrollY;
            while (!_scrollCheckWorker.CancellationPending)
            {
                lock (_scrollCheckWorker)
                {
                    if (!_scrollCheckWorker.CancellationPending && _scrollView.ScrollY != currentScrollY)
                    {
                        // The posted action checks cancellation again because it may run after
                        // OnDestroy has started.
                        RunOnUiThread(() =>
                        {
                            if (!_scrollCheckWorker.CancellationPending)
                                SetActionbarStyle();
                        });
                        currentScrollY = _scrollView.ScrollY;
                    }
                }
                // The 200 ms sleep bounds how quickly the action bar reacts to scrolling.
                System.Threading.Thread.Sleep(200);
            }

            // Once the loop ends after cancellation, the worker disposes itself.
            _scrollCheckWorker.Dispose();
        }
    }
}
