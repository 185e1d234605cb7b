/*
 * Shows the logged-in user's stored coupons in a list and lets the user claim new coupons or
 * release held ones through the remote coupon service. The list is in one of three modes, held in
 * _currentContent. In normal mode a tap opens details and the bottom button opens the code dialog.
 * In release mode a tap toggles selection and the button releases the selected coupons. Claim mode
 * is entered after the code dialog returns: it lists offered coupons, and a tap toggles selection.
 * SetListMode rewires the single bottom button's Click handler for each mode, and SetButtonStatus
 * re-arms it only while at least one coupon is selected. Service and database work runs in
 * background tasks whose continuations update the adapter on the UI thread, bracketed by
 * Helpers.BlockUi and UnBlockUi.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Adapters;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using AthensGuide.Services;
using System.Collections.Generic;
using PointType = AthensGuide.Helpers.Constants.PointType;
using System.Threading.Tasks;
using System.Linq;

namespace AthensGuide.Droid.Activities
{
    using Helpers = global::AthensGuide.Droid.Helpers;

    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class CouponsActivity : ActionBarActivityBase
    {
        /// <summary>
        /// List modes; SetListMode maps each one to the bottom button's text, colours, handler and
        /// the visibility of the release and claim toolbar buttons.
        /// </summary>
        private enum CouponListContent
        {
            claim = 1,
            release = 2,
            normal = 3
        }

        /// <summary>
        /// User's stored coupons from the last reload, in adapter order;
        /// StartCouponsDetailsDailyActivity indexes it by list position, so it must match what the
        /// normal-mode list shows.
        /// </summary>
        private List<Coupon> _coupons;
        /// <summary>
        /// Distinct RelatedCompanyId values of _coupons, rebuilt from scratch on every reload and
        /// used to fetch only the companies that the list needs.
        /// </summary>
        private List<int> _companyIds;
        /// <summary>
        /// Starts empty so that StartCouponsDetailsDailyActivity's Find has a list to search before
        /// the first reload finishes.
        /// </summary>
        private List<Company> _companies = new List<Company>();

        private ListView _couponList;
        private TextView _claimButton;

        private bool _claimingCoupons;
        /// <summary>
        /// Hotel code returned by the coupon dialog; GetCoupons sends it with the claim request, so
        /// it must be set by OnActivityResult before a claim.
        /// </summary>
        private int _currentHotelCode;
        private int _languageCode;
        private string _userId;
        /// <summary>
        /// Written by background tasks and read by their UI-thread continuations to choose between
        /// the success dialog and the error toast.
        /// </summary>
        private bool _requestSuccess;
        private CouponListContent _currentContent;
        /// <summary>
        /// Set while OnActivityResult loads offered coupons. Android delivers the activity result
        /// before OnResume, so OnResume sees this flag and skips ShowCouponsList, which would
        /// otherwise replace the claim list with stored coupons.
        /// </summary>
        private bool IsLoading;

        Color blue = Color.ParseColor("#01AEF0");
        Color grey = Color.ParseColor("#808080");
        Color white = Color.ParseColor("#FFFFFF");
        /// <summary>
        /// Passed to StartActivityForResult in ShowCouponDialog and matched in OnActivityResult to
        /// recognise the dialog's answer.
        /// </summary>
        private int CouponRequestCode = 1;

        /// <summary>
        /// Sets up the screen in normal mode. The adapter is not created here; OnResume, which
        /// follows, calls ShowCouponsList to build it.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Requested before the content view is set, since Android accepts window feature
            // requests only before content is added.
            RequestWindowFeature (WindowFeatures.NoTitle);
            SetMainContentView(Resource.Layout.coupons_layout);

            SetActionbarTitles(GetString(Resource.String.my_coupons), string.Empty);

            UiBindings();
            HideBottomMenuButtons();

            // Language id and user id are captured once and reused by every service call and by
            // the detail conversion of response items.
            _languageCode = DataManager.Instance.SelectedLanguage.LanguageId;
            _userId = DataManager.Instance.LoggedInUser.Id;

            FindViewById(Resource.Id.info_panel).Visibility = ViewStates.Gone;

            _currentContent = CouponListContent.normal;
            SetListMode(_currentContent);

            // In release or claim mode a tap toggles that row's checkbox and refreshes the bottom
            // button. In normal mode it opens the coupon details instead.
            _couponList.ItemClick += (sender, args) =>
            {
                if (_currentContent == CouponListContent.release || _currentContent == CouponListContent.claim)
                {
                    ((AdapterCoupons)_couponList.Adapter).Checkbox_Click(args.Position);
                    SetButtonStatus();
                    return;
                }
                StartCouponsDetailsDailyActivity(args.Position);
            };
            // A long press flips the adapter's edit mode and switches between normal and release.
            // In claim mode only the edit mode flips, and the list mode stays as it is.
            _couponList.ItemLongClick += (sender, args) =>
            {
                ((AdapterCoupons)_couponList.Adapter).IsEditMode = !((AdapterCoupons)_couponList.Adapter).IsEditMode;
                if (_currentContent == CouponListContent.normal)
                {
                    SetListMode(CouponListContent.release);
                }
                else
                {
                    if (_currentContent == CouponListContent.release)
                    {
                        SetListMode(CouponListContent.normal);
                    }
                }
            };
        }

        /// <summary>
        /// Handles the coupon dialog's answer. It fetches the coupons offered for the returned
        /// hotel code and number of days, looks up their companies in the local database, and shows
        /// them in claim mode.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (requestCode == CouponRequestCode && resultCode == Result.Ok)
            {
                _currentHotelCode = data.GetIntExtra("garmelor.extra.DIALOG_RESULT_CODE", 0);
                var days = data.GetIntExtra("garmelor.extra.DIALOG_RESULT_DAYS", 0);

                var availableCoupons = new List<Coupon>();
                var availableCompanies = new List<Company>();

                IsLoading = true;
                Helpers.BlockUi(this);

                Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.Sleep(200);

                    var serviceResponse = RestWebServices.GetAvailableCouponsForCode(_languageCode, _userId, _currentHotelCode, days);
                    // On a missing or empty response the task ends early, but the continuation
                    // still runs: it loads the adapter with the two empty lists and enters claim
                    // mode.
                    if (serviceResponse == null || serviceResponse.ResponseData == null || !serviceResponse.ResponseData.Any())
                    {
                        return;
                    }
                    var coupons = serviceResponse.ResponseData;
                    for (var i = 0; i < coupons.Count; i++)
                    {
                        availableCoupons.Add(coupons[i].GetDataObject(_userId));
                    }
                    // Collects company ids without duplicates; for example, coupons with companies
                    // 5, 5 and 7 give [5, 7].
                    var companyIds = new List<int>();
                    foreach (var coupon in availableCoupons)
                    {
                        var relatedCompanyId = coupon.RelatedCompanyId;
                        if (!companyIds.Contains(relatedCompanyId))
                        {
                            companyIds.Add(relatedCompanyId);
                        }
                    }
                    using (var database = SqlConnection.GetDatabase())
                    {
                        // The database lookup uses the language code string resource, not the
                        // numeric _languageCode that is sent to the service.
                        availableCompanies = database.GetCompanies(GetString(Resource.String.LanguageCode), companyIds).ToList();
                    }
                }, TaskCreationOptions.LongRunning)
                    .ContinueWith(task =>
                    {
                        ((AdapterCoupons)_couponList.Adapter).SetCoupons(availableCoupons);
                        ((AdapterCoupons)_couponList.Adapter).SetCompanies(availableCompanies);

                        ((AdapterCoupons)_couponList.Adapter).AnimatedTransition = false;
                        ((AdapterCoupons)_couponList.Adapter).IsEditMode = true;
                        // The adapter now holds the offered coupons, not _coupons, and edit mode
                        // is on so that taps select rows for GetCoupons.
                        FindViewById(Resource.Id.no_coupons).Visibility = ViewStates.Gone;
                        SetListMode(CouponListContent.claim);

                        // IsLoading is cleared only here, so any OnResume that comes in while
                        // loading leaves the claim list alone.
                        Helpers.UnBlockUi();
                        IsLoading = false;
                    }, TaskScheduler.FromCurrentSynchronizationContext());
            }
        }

        /// <summary>
        /// Back goes through the same path as the action bar arrow, so it leaves edit mode before
        /// it closes the activity.
        /// </summary>
        public override void OnBackPressed()
        {
            ActionbarArrowClicked();
        }

        /// <summary>
        /// In edit mode, release mode drops back to normal and keeps the current list. Claim mode
        /// reloads the stored coupons through ShowCouponsList, because the adapter still holds
        /// offered coupons. If edit mode is on while in normal mode, neither case matches and
        /// nothing happens. Outside edit mode the activity finishes.
        /// </summary>
        protected override void ActionbarArrowClicked()
        {
            if (((AdapterCoupons)_couponList.Adapter).IsEditMode)
            {
                switch (_currentContent)
                {
                    case CouponListContent.release:
                        ((AdapterCoupons)_couponList.Adapter).IsEditMode = false;
                        SetListMode(CouponListContent.normal);
                        break;
                    case CouponListContent.claim:
                        ((AdapterCoupons)_couponList.Adapter).IsEditMode = false;
                        ShowCouponsList();
                        break;
                }
            }
            else
            {
                Finish();
            }
        }

        /// <summary>
        /// Reloads the stored coupons and the last-sync label each time the activity comes to the
        /// front, unless an activity-result load is in progress.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();


            if (IsLoading)
            {
                return;
            }

            // ShowCouponsList's continuation calls UnBlockUi, which pairs with this block.
            Helpers.BlockUi(this);
            ShowCouponsList();
            using (var database = SqlConnection.GetDatabase())
            {
                SetSyncInfo(database.GetLastCouponSyncDate());
            }
        }

        /// <summary>
        /// Selects every row and then re-evaluates whether the bottom button should act.
        /// </summary>
        protected override void MarkAllClicked()
        {
            ((AdapterCoupons)_couponList.Adapter).CheckAll();
            SetButtonStatus();
        }

        /// <summary>
        /// Clears all three handlers first, so that repeated toggles never attach the same handler
        /// twice. With at least one selection, the button turns blue and gets the release or claim
        /// handler that fits the mode. In normal mode no handler is attached here.
        /// </summary>
        private void SetButtonStatus()
        {
            RemoveButtonListener();

            if (((AdapterCoupons)_couponList.Adapter).SelectedCoupons.Count > 0)
            {
                _claimButton.SetTextColor(blue);

                if (_currentContent == CouponListContent.release)
                {
                    _claimButton.Click += ReleaseCoupons;
                }
                else if (_currentContent == CouponListContent.claim)
                {
                    _claimButton.Click += GetCoupons;
                }
            }
            else
            {
                _claimButton.SetTextColor(grey);
                RemoveButtonListener();
            }
        }

        /// <summary>
        /// Does nothing when the user holds no coupons; otherwise it toggles edit mode and switches
        /// normal/release, as a long press does.
        /// </summary>
        protected override void ReleaseButtonClicked()
        {
            if (_coupons == null || _coupons.Count == 0)
            {
                return;
            }
            ((AdapterCoupons)_couponList.Adapter).IsEditMode = !((AdapterCoupons)_couponList.Adapter).IsEditMode;
            if (_currentContent == CouponListContent.normal)
            {
                SetListMode(CouponListContent.release);
            }
            else
            {
                if (_currentContent == CouponListContent.release)
                {
                    SetListMode(CouponListContent.normal);
                }
            }
        }

        /// <summary>
        /// Caches the list and the bottom button. The dialog handler attached here is removed and
        /// re-added by SetListMode(normal), so it is never doubled.
        /// </summary>
        private void UiBindings()
        {
            _couponList = FindViewById<ListView>(Resource.Id.coupons_list_view);
            _claimButton = FindViewById<TextView>(Resource.Id.bottom_menu_coupons);
            _claimButton.Click += ShowCouponDialog;
        }

        /// <summary>
        /// Removing a delegate that is not attached leaves a C# event unchanged, so this is safe to
        /// call in any mode.
        /// </summary>
        private void RemoveButtonListener()
        {
            _claimButton.Click -= ShowCouponDialog;
            _claimButton.Click -= ReleaseCoupons;
            _claimButton.Click -= GetCoupons;
        }

        /// <summary>
        /// Records the mode and strips all button handlers before restyling. Claim and release
        /// modes show a grey, non-clickable "done"/"release" button until SetButtonStatus attaches
        /// a handler. Only normal mode re-attaches ShowCouponDialog.
        /// </summary>
        private void SetListMode(CouponListContent status)
        {
            _currentContent = status;
            RemoveButtonListener();
            switch (status)
            {
                case CouponListContent.claim:
                    _claimButton.Text = GetString(Resource.String.done);
                    _claimButton.SetBackgroundColor(white);
                    _claimButton.SetTextColor(grey);
                    _claimButton.Clickable = false;
                    _claimButton.SetTypeface(null, TypefaceStyle.Bold);
                    SetActionbarTitles(GetString(Resource.String.claimed_coupons), string.Empty);
                    // Claim mode shows the same toolbar buttons as release mode; only the bottom
                    // button text and the title differ.
                    FindViewById(Resource.Id.release_button).Visibility = ViewStates.Visible;
                    FindViewById(Resource.Id.claim_button).Visibility = ViewStates.Gone;
                    break;
                case CouponListContent.release:
                    _claimButton.Text = GetString(Resource.String.release);
                    _claimButton.SetBackgroundColor(white);
                    _claimButton.SetTextColor(grey);
                    _claimButton.Clickable = false;
                    _claimButton.SetTypeface(null, TypefaceStyle.Bold);
                    SetActionbarTitles(GetString(Resource.String.my_coupons), string.Empty);

                    FindViewById(Resource.Id.release_button).Visibility = ViewStates.Visible;
                    FindViewById(Resource.Id.claim_button).Visibility = ViewStates.Gone;
                    break;
                // Covers normal mode.
                default:
                    _claimButton.Text = GetString(Resource.String.claim);
                    _claimButton.SetBackgroundColor(blue);
                    _claimButton.SetTextColor(white);
                    _claimButton.Clickable = true;
                    _claimButton.SetTypeface(null, TypefaceStyle.Normal);
                    _claimButton.Click += ShowCouponDialog;
                    SetActionbarTitles(GetString(Resource.String.my_coupons), string.Empty);
                    FindViewById(Resource.Id.release_button).Visibility = ViewStates.Gone;
                    FindViewById(Resource.Id.claim_button).Visibility = ViewStates.Visible;
                    break;
            }
        }

        /// <summary>
        /// Stops when IsOnline reports no connection; otherwise it opens the coupon dialog for a
        /// result that OnActivityResult handles.
        /// </summary>
        private void ShowCouponDialog(object sender, EventArgs e)
        {
            if (!Helpers.IsOnline(global::Android.App.Application.Context, GetString(Resource.String.no_internet)))
            {
                return;
            }

            var intent = new Intent(this, typeof(Dialogs.DialogCoupons));
            StartActivityForResult(intent, CouponRequestCode);
        }

        /// <summary>
        /// The dialog returned by Show is kept so that the layout's OK button can cancel it.
        /// </summary>
        private void ShowSuccessDialog()
        {
            var view = LayoutInflater.Inflate(Resource.Layout.coupon_congrats_layout, null);
            var builder = new AlertDialog.Builder(this);
            builder.SetView(view);
            var dialog = builder.Show();
            view.FindViewById(Resource.Id.ok_button).Click += (sender, args) =>
            {
                dialog.Cancel();
            };
        }

        /// <summary>
        /// Releases the selected coupons. The selected values are resolved to stored coupons,
        /// grouped by HotelId, and sent as one request per hotel. For example, coupons A and B at
        /// hotel 3 and C at hotel 8 give two requests, with barcodes [A, B] and [C].
        /// </summary>
        private void ReleaseCoupons(object sender, EventArgs e)
        {
            if (!Helpers.IsOnline(global::Android.App.Application.Context, GetString(Resource.String.no_internet)))
            {
                return;
            }

            var coupons = ((AdapterCoupons)_couponList.Adapter).SelectedCoupons;
            List<Coupon> couponsToRelease;
            var languageCode = GetString(Resource.String.LanguageCode);
            using (var database = SqlConnection.GetDatabase())
            {
                couponsToRelease = database.GetCoupons(_userId, coupons).ToList();
            }
            // Each key maps to the list of coupons for that hotel; later the same list tells
            // ClearCoupons which local rows to remove.
            var couponsByHotel = couponsToRelease.GroupBy(x => x.HotelId, x => x).ToDictionary(x => x.Key, x => x.ToList());

            Helpers.BlockUi(this);
            Task.Factory.StartNew(() =>
            {
                foreach (var hotelId in couponsByHotel.Keys.ToList())
                {
                    var couponCodes = couponsByHotel[hotelId].Select(c => c.Barcode).ToArray();

                    var response = RestWebServices.ReleaseCoupon(_languageCode, _userId, hotelId, couponCodes);
                    if (response != null && response.ResponseState == ResponseBase.OK &&
                        response.ResponseData.List != null)
                    {
                        couponsToRelease.Clear();
                        for (var i = 0; i < response.ResponseData.List.Count; i++)
                        {
                            couponsToRelease.Add(response.ResponseData.List[i].GetDataObject(_userId));
                        }
                        using (var database = SqlConnection.GetDatabase())
                        {
                            // A hotel's coupons are removed locally, and the sync date stamped,
                            // only when that hotel's request returns OK with a list.
                            database.ClearCoupons(couponsByHotel[hotelId]);
                            var lastSyncDate = HelperFunctions.DateTimeToString(DateTime.UtcNow);
                            database.UpserCouponSyncDate(lastSyncDate);
                        }
                        // Each hotel overwrites the flag, so after the loop it holds the result of
                        // the last hotel processed.
                        _requestSuccess = true;
                    }
                    else
                    {
                        _requestSuccess = false;
                    }
                }

                // The reload runs whatever the outcome, so the list reflects whichever hotels did
                // succeed.
                using (var database = SqlConnection.GetDatabase())
                {
                    _coupons = database.GetUserCoupons(DataManager.Instance.LoggedInUser.Id).ToList();
                    _companyIds = new List<int>();
                    foreach (var coupon in _coupons)
                    {
                        var relatedCompanyId = coupon.RelatedCompanyId;
                        if (!_companyIds.Contains(relatedCompanyId))
                        {
                            _companyIds.Add(relatedCompanyId);
                        }
                    }
                    _companies = database.GetCompanies(languageCode, _companyIds).ToList();
                }

            }).ContinueWith(task =>
            {
                // Returns the list to normal mode with the reloaded coupons, then shows a toast if
                // the flag says the request failed.
                UpdateCouponList();

                Helpers.UnBlockUi();

                if (!_requestSuccess)
                {
                    Toast.MakeText(this, Resource.String.response_error, ToastLength.Short).Show();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Claims the selected offered coupons for the hotel code from the dialog. On success it
        /// stores the returned coupons and their QR images, stamps the sync date, reloads the
        /// stored list and shows the congratulations dialog.
        /// </summary>
        private void GetCoupons(object sender, EventArgs e)
        {
            var coupons = ((AdapterCoupons)_couponList.Adapter).SelectedCoupons.ToArray();
            var couponsToClaim = new List<Coupon>();

            Helpers.BlockUi(this);

            // Stays blank unless the claim succeeds, and SetSyncInfo ignores blank input, so a
            // failure leaves the label unchanged.
            var lastSyncDate = "";
            var languageCode = GetString(Resource.String.LanguageCode);
            Task.Factory.StartNew(() =>
            {
                var response = RestWebServices.ClaimCoupon(_languageCode, _userId, _currentHotelCode, coupons);
                // Any other state, or a null list, falls through and marks the request as failed.
                if (response != null && response.ResponseState == ResponseBase.OK && response.ResponseData.List != null)
                {
                    for (var i = 0; i < response.ResponseData.List.Count; i++)
                    {
                        var couponResponse = response.ResponseData.List[i];
                        if (couponResponse.Status != 4)
                        {
                            couponsToClaim.Add(couponResponse.GetDataObject(_userId));
                        }
                    }
                    // UpsertUserCoupons receives the whole response, so it stores every returned
                    // item whatever its Status.
                    UpsertUserCoupons(response);
                    using (var database = SqlConnection.GetDatabase())
                    {
                        lastSyncDate = HelperFunctions.DateTimeToString(DateTime.UtcNow);
                        database.UpserCouponSyncDate(lastSyncDate);

                        _coupons = database.GetUserCoupons(DataManager.Instance.LoggedInUser.Id).ToList();
                        _companyIds = new List<int>();
                        foreach (var coupon in _coupons)
                        {
                            var relatedCompanyId = coupon.RelatedCompanyId;
                            if (!_companyIds.Contains(relatedCompanyId))
                            {
                                _companyIds.Add(relatedCompanyId);
                            }
                        }

                        _companies = database.GetCompanies(languageCode, _companyIds).ToList();
                    }
                    _requestSuccess = true;
                    return;
                }
                _requestSuccess = false;

            })
                .ContinueWith(task =>
                {
                    // Runs on the UI thread after the task; the list always returns to normal
                    // mode, whether the claim succeeded or failed.
                    SetSyncInfo(lastSyncDate);
                    UpdateCouponList();

                    Helpers.UnBlockUi();

                    if (_requestSuccess)
                    {
                        ShowSuccessDialog();
                    }
                    else
                    {
                        Toast.MakeText(this, Resource.String.response_error, ToastLength.Short).Show();
                    }

                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Hides the shared bottom menu; this screen uses its own bottom button.
        /// </summary>
        private void HideBottomMenuButtons()
        {
            FindViewById(Resource.Id.bottom_menu).Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Reloads the stored coupons and their companies in the background. On the UI thread it
        /// then creates the adapter the first time, or refills it. It always ends in normal mode
        /// with edit mode off and the UI unblocked, which pairs with callers that blocked it.
        /// </summary>
        private void ShowCouponsList()
        {
            var languageCode = GetString(Resource.String.LanguageCode);
            Task.Factory.StartNew(() =>
            {
                using (var database = SqlConnection.GetDatabase())
                {
                    _coupons = database.GetUserCoupons(DataManager.Instance.LoggedInUser.Id).ToList();
                    _companyIds = new List<int>();
                    foreach (var coupon in _coupons)
                    {
                        var relatedCompanyId = coupon.RelatedCompanyId;
                        if (!_companyIds.Contains(relatedCompanyId))
                        {
                            _companyIds.Add(relatedCompanyId);
                        }
                    }
                    _companies = database.GetCompanies(languageCode, _companyIds).ToList();
                }

            }).ContinueWith(task =>
            {
                if (_couponList.Adapter == null)
                {
                    _couponList.Adapter = new AdapterCoupons(this, _coupons, _companies);
                    ((AdapterCoupons)_couponList.Adapter).AnimatedTransition = true;
                }
                else
                {
                    ((AdapterCoupons)_couponList.Adapter).SetCoupons(_coupons);
                    ((AdapterCoupons)_couponList.Adapter).SetCompanies(_companies);
                    ((AdapterCoupons)_couponList.Adapter).NotifyDataSetChanged();
                    ((AdapterCoupons)_couponList.Adapter).AnimatedTransition = true;
                    // Scrolls back to the first item after the data is replaced.
                    _couponList.SetSelectionAfterHeaderView();
                }

                // The empty-state message shows only when the user holds no coupons.
                FindViewById(Resource.Id.no_coupons).Visibility = _coupons.Any() ? ViewStates.Gone : ViewStates.Visible;
                ((AdapterCoupons)_couponList.Adapter).IsEditMode = false;
                SetListMode(CouponListContent.normal);
                Helpers.UnBlockUi();
            },
            TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Applies the already reloaded fields to the list on the calling thread; it is used by the
        /// claim and release continuations, which unblock the UI themselves.
        /// </summary>
        private void UpdateCouponList()
        {
            if (_couponList.Adapter == null)
            {
                _couponList.Adapter = new AdapterCoupons(this, _coupons, _companies);
                ((AdapterCoupons)_couponList.Adapter).AnimatedTransition = true;
            }
            else
            {
                ((AdapterCoupons)_couponList.Adapter).SetCoupons(_coupons);
                ((AdapterCoupons)_couponList.Adapter).SetCompanies(_companies);
                ((AdapterCoupons)_couponList.Adapter).AnimatedTransition = true;
                _couponList.SetSelectionAfterHeaderView();
            }
            FindViewById(Resource.Id.no_coupons).Visibility = _coupons.Any() ? ViewStates.Gone : ViewStates.Visible;
            ((AdapterCoupons)_couponList.Adapter).IsEditMode = false;
            SetListMode(CouponListContent.normal);
        }

        /// <summary>
        /// Opens details for the tapped row. It passes the position, every barcode in list order
        /// and the tapped coupon's company title, which is blank when no company matches. ClearTop
        /// brings an existing details activity forward instead of stacking another.
        /// </summary>
        private void StartCouponsDetailsDailyActivity(int position)
        {
            var intent = new Intent(this, typeof(CouponDetailsActivity));
            intent.SetFlags (ActivityFlags.ClearTop);
            intent.PutExtra("garmelor.extra.ITEM_INDEX", position);
            var barcodesList = _coupons.Select(h => h.Barcode).ToArray();
            intent.PutExtra("garmelor.extra.ITEMS_LIST", barcodesList);

            // The position indexes _coupons directly; for example, position 2 takes the third
            // coupon's RelatedCompanyId.
            var companyId = _coupons.Select(h => h.RelatedCompanyId).ToArray()[position];
            Company company = _companies.Find(c => c.CompanyId == companyId);
            string companyTitle = company != null ? company.Title : String.Empty;
            intent.PutExtra("garmelor.extra.ITEMS_KIND", companyTitle);

            StartActivity(intent);
        }

        /// <summary>
        /// Runs inside GetCoupons' background task. For each returned item it rewrites the QR path,
        /// reuses the photo of an already stored coupon with the same barcode, downloads the QR
        /// image into the app's files directory, and converts the item with the new photo id, or 0
        /// when no photo came back. Photos and coupons are then upserted in one batch each.
        /// </summary>
        private void UpsertUserCoupons(CouponsResponse response)
        {
            // Does nothing for a null or empty list, so no database is opened.
            if (response.ResponseData.List == null || !response.ResponseData.List.Any())
            {
                return;
            }

            using (var database = SqlConnection.GetDatabase())
            {
                var photos = database.GetPhotos(PointType.coupon).ToList();
                var couponInDb = database.GetUserCoupons(_userId).ToList();

                var newPhotos = new List<Photo>();
                var newCoupons = new List<Coupon>();

                var cacheDir = ApplicationContext.FilesDir.AbsolutePath;
                foreach (var couponItemResponse in response.ResponseData.List)
                {
                    if (couponItemResponse.QRCode != null)
                    {
                        // Replaces the "/barcodes/" path segment with ServiceUris.CouponBarcodes
                        // before the image is downloaded.
                        couponItemResponse.QRCode = couponItemResponse.QRCode.Replace("/barcodes/", ServiceUris.CouponBarcodes);
                    }
                    // Converted with an empty user id only to read its barcode for matching stored
                    // coupons.
                    var existingCoupon = couponInDb.FirstOrDefault(c => c.Barcode == couponItemResponse.GetDataObject("").Barcode);
                    Photo existingPhoto = null;
                    if (existingCoupon != null)
                    {
                        existingPhoto = photos.Find(p => p.Id == existingCoupon.PhotoId);
                    }
                    var newPhoto = Helpers.DownloadImageInfoPhoto(couponItemResponse.QRCode != null ? new ImageInfoResponse { Image = couponItemResponse.QRCode } : null, existingPhoto, 0, PointType.coupon, cacheDir, database, false, true);
                    var newPhotoId = 0;
                    if (newPhoto != null)
                    {
                        newPhotos.Add(newPhoto);
                        newPhotoId = newPhoto.Id;
                    }
                    newCoupons.Add(couponItemResponse.GetDataObject(_userId, newPhotoId));
                }
                database.UpsertPhotos(newPhotos);
                database.UpsertCoupons(newCoupons);
            }
        }

        /// <summary>
        /// Shows how long ago the last sync was, in the largest whole unit of elapsed days. For
        /// example, 400 days gives 1 year, 45 gives 1 month, 10 gives 1 week, 3 gives 3 days, and 0
        /// shows today. A date that fails to parse becomes DateTime.MinValue through
        /// GetValueOrDefault and so shows many years.
        /// </summary>
        private void SetSyncInfo(string datetime)
        {
            if (string.IsNullOrWhiteSpace(datetime))
            {
                return;
            }
            var parsedDateTime = HelperFunctions.DateTimeFromString(datetime).GetValueOrDefault();
            TimeSpan diff = DateTime.UtcNow - parsedDateTime;
            var totalDays = diff.Days;
            int amount;
            string period;
            // Each test assigns amount first, so the branch that matches leaves the right count in
            // amount for the final format call.
            if ((amount = totalDays / 365) > 0)
            {
                period = amount == 1 ? GetString(Resource.String.year) : GetString(Resource.String.years);
            }
            else if ((amount = totalDays / 30) > 0)
            {
                period = amount == 1 ? GetString(Resource.String.month) : GetString(Resource.String.months);
            }
            else if ((amount = totalDays / 7) > 0)
            {
                period = amount == 1 ? GetString(Resource.String.week) : GetString(Resource.String.weeks);
            }
            else if ((amount = totalDays) > 0)
            {
                period = totalDays == 1 ? GetString(Resource.String.day) : GetString(Resource.String.days);
            }
            else
            {
                // Zero or negative elapsed days, the latter from a date in the future, show the
                // plain "today" text.
                FindViewById<TextView>(Resource.Id.last_sync_date).Text = GetString(Resource.String.today);
                return;
            }
            FindViewById<TextView>(Resource.Id.last_sync_date).Text = string.Format(GetString(Resource.String.last_sync_date), amount, period);
        }
    }
}
