/*
 * Shows the details of one event picked from a list of ids passed in the intent. It follows the
 * same flow as the company screen: OnCreate sets ItemKind and passes the launching intent to
 * OnNewIntent, which validates the extras and calls ShowCurrentItem. ShowCurrentItem loads the
 * event, photo, address and area on a background task and hands them to ShowEvent on the UI
 * thread. ShowEvent also formats the event's date range into two labels before filling the shared
 * properties and the mini map. ShowMap opens MapActivity for the current id as an entertainment
 * event.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;

namespace AthensGuide.Droid.Activities
{
    using Helpers = AthensGuide.Droid.Helpers;
    using Constants = AthensGuide.Droid.Data.Constants;

    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class EventDetailsActivity : DetailsActivityBase
    {
        private const string LogTag = "EventDetailsActivity";
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetMainContentView(Resource.Layout.EventDetailsActivity);
            SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.tabs_light_blue));

            // Must be set before OnNewIntent, which filters favourites by this kind.
            ItemKind = Constants.PointType.Event;        
            OnNewIntent(Intent);
            ToggleExtraPhotos(false);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            ItemKindFavorites = DataManager.Instance.GetFavorites().Where(f => f.ObjectType == (int)ItemKind).ToList();
            ItemIndex = intent.GetIntExtra("garmelor.extra.ITEM_INDEX", 0);
            ItemIds = intent.GetIntArrayExtra("garmelor.extra.ITEMS_LIST");

            // A null array or an index at or beyond its length logs an error and closes the screen
            // instead of indexing out of range.
            if (ItemIds == null || ItemIds.Length <= ItemIndex)
            {
                Log.Error(LogTag, "wrong intent parameters passed");
                Finish();
                return;
            }

            ShowCurrentItem();
        }

        protected override void ShowCurrentItem()
        {
            // Unblocked only inside the UI-thread callback once the task has loaded everything.
            Helpers.BlockUi(this);
            Task.Factory.StartNew(() =>
            {
                Business.Models.Event e = null;
                ItemPhoto = null;
                var eventAddress = new Address();
                var eventArea = new Area();
                using (var database = SqlConnection.GetDatabase())
                {
                    e = database.GetEvent(ItemIds[ItemIndex], LanguageCode);
                    if (e != null)
                    {
                        // Set here on the background thread and again in ShowEvent on the UI
                        // thread.
                        ItemId = e.EventId;
                        // An id of 0 or less skips the lookup and leaves ItemPhoto null.
                        if (e.MainPhotoId > 0)
                        {
                            ItemPhoto = database.GetPhoto(e.MainPhotoId);
                        }
                        if (e.AddressId > 0)
                        {
                            eventAddress = database.GetAddress(e.AddressId);
                        }
                    }
                }

                // The area comes from DataManager rather than the database connection, so it is
                // looked up after the using block; without an area id the empty default Area is
                // kept.
                if (e != null && e.AreaId > 0)
                {
                    eventArea =
                        DataManager.Instance.GetAreas(LanguageCode)
                            .FirstOrDefault(a => a.AreaId == e.AreaId);
                }

                RetrieveExtraPhotos();

                RunOnUiThread(() =>
                {
                    ShowEvent(e, eventAddress, eventArea, ItemPhoto);
                    Helpers.UnBlockUi();
                });
            });
        }

        private void ShowEvent(Business.Models.Event e, Address eventAddress, Area eventArea, Photo photo)
        {
            if (e == null)
            {
                Log.Error(LogTag, "could not find event with the specified id");
                Finish();
                return;
            }
            ItemId = e.EventId;
            ItemPhoto = photo;
            ItemUrl = e.Url;

            // Both conversions can return null; each label below depends on which dates are
            // present.
            var fromDate = HelperFunctions.DateTimeFromString(e.DateFrom);
            var toDate = HelperFunctions.DateTimeFromString(e.DateTo);

            // Shows two-digit day, month and year; a missing date becomes an empty string.
            var fromText = fromDate != null ? ((DateTime)fromDate).ToString("dd/MM/yy") : string.Empty;
            var toText = toDate != null ? ((DateTime)toDate).ToString("dd/MM/yy") : string.Empty;

            // Dates on the same calendar day show one date under the single-date header, even if
            // the times differ. Two different days show "from - to" under the range header, and a
            // start date alone shows that date. With no start date, the labels keep their layout
            // defaults.
            if(fromDate != null && toDate != null && ((DateTime) fromDate).Date == ((DateTime)toDate).Date)
            {
                ((TextView)GetViewById(Resource.Id.eve_details_text_from)).SetText(Resource.String.event_main_screen_date_header);
                ((TextView)GetViewById(Resource.Id.eve_details_text_from_value)).Text = fromText;

            }
            else if(fromDate != null && toDate != null)
            {
                ((TextView)GetViewById(Resource.Id.eve_details_text_from)).SetText(Resource.String.event_main_screen_credentials_date_header);
                ((TextView)GetViewById(Resource.Id.eve_details_text_from_value)).Text = string.Format("{0} - {1}", fromText, toText);
            }
            else if(fromDate != null)
            {
                ((TextView)GetViewById(Resource.Id.eve_details_text_from)).SetText(Resource.String.event_main_screen_date_header);
                ((TextView)GetViewById(Resource.Id.eve_details_text_from_value)).Text = fromText;
            }
            
            ItemTitle = e.Title;
            ItemReviews = e.TotalReviews;
            ItemFullDescr = e.Description;
            // Built the same way as on the company screen: street and number, then postal code,
            // then area, joined by commas.
            ItemAddress = "";
            if (eventAddress != null)
            {
                if (!string.IsNullOrEmpty(eventAddress.Street))
                {
                    ItemAddress += string.Format("{0} {1}", eventAddress.Street, eventAddress.Number);
                }
                if (!string.IsNullOrEmpty(eventAddress.Postal))
                {
                    ItemAddress += ", " + eventAddress.Postal;
                }
            }
            if (eventArea != null && !string.IsNullOrEmpty(eventArea.Title))
            {
                ItemAddress += ItemAddress.Length > 0 ? ", " + eventArea.Title : eventArea.Title;
            }
            ItemPhone = e.Phone;
            ItemEmail = e.Email;
            ItemLongitude = e.Longitude;
            ItemLatitude = e.Latitude;

            // Markers always use the Event type here, whatever list opened the screen.
            SetupMiniMap(ItemLatitude, ItemLongitude, Constants.PointType.Event);

            UpdateUi();
        }

        protected override void ShowMap()
        {
            var intent = new Intent(this, typeof(MapActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            // The current id, not the index, is sent under the ITEM_INDEX key.
            intent.PutExtra("garmelor.extra.ITEM_INDEX", ItemIds[ItemIndex]);
            // Uses EntertainmentEvent, not ItemKind, as the map kind.
            intent.PutExtra("garmelor.extra.ITEMS_KIND", new[] { (int)Constants.PointType.EntertainmentEvent });
            StartActivity(intent);
        }
    }
}
