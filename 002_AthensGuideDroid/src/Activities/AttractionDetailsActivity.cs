/*
 * Shows one attraction out of a list of ids passed in the intent. OnCreate picks the action bar
 * color from the point type extra, sets ItemKind and hands the launch intent to OnNewIntent.
 * OnNewIntent loads the matching favorites, reads the index and the id list, and checks them.
 * ShowCurrentItem reads the attraction, its photo, address and area on a worker thread. It then
 * hands them to ShowAttraction on the UI thread, which copies them into the inherited Item fields,
 * builds a one-line address, sets up the mini map and refreshes the view.
 */
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using AthensGuide.Data;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Data;
using AthensGuide.Droid.Activities;
using AthensGuide.Helpers;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid.Activities
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class AttractionDetailsActivity : DetailsActivityBase
    {
        /// <summary>
        /// Point type read from the intent; it picks the action bar color and is passed on to the
        /// mini map and the map screen.
        /// </summary>
        private Constants.PointType _listPointType;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            RequestWindowFeature(WindowFeatures.NoTitle);

            SetMainContentView(Resource.Layout.layout_details);

            // The extra is read as a PointType and becomes 0 when missing; any value other than
            // Sightseeing or SeeAndDo leaves the action bar color unchanged here.
            _listPointType = (Constants.PointType)Intent.GetIntExtra(Constants.EXTRA_IS_SHOPPING_COMPANY, 0);

            switch (_listPointType)
            {
                case Constants.PointType.Sightseeing:
                    SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.dark_purple));
                    break;
                case Constants.PointType.SeeAndDo:
                    SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.orange));
                    break;
            }

            // ItemKind must be set before OnNewIntent runs, because the favorites filter there
            // compares each entry's ObjectType with it.
            ItemKind = Constants.PointType.Attraction;
            OnNewIntent(Intent);                        
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            // Re-read on every new intent, so favorites changed on another screen are seen here.
            ItemKindFavorites = DataManager.Instance.GetFavorites().Where(f => f.ObjectType == (int)ItemKind).ToList();

            ItemIndex = intent.GetIntExtra(Constants.EXTRA_ITEM_INDEX, 0);
            ItemIds = intent.GetIntArrayExtra(Constants.EXTRA_ITEMS_LIST);

            // Example: with 3 ids, index 2 is the last allowed; index 3 or a missing array
            // finishes the activity before ShowCurrentItem reads ItemIds[ItemIndex].
            if (ItemIds == null || ItemIds.Length <= ItemIndex)
            {
                Log.Error("SeeDoDetailsActivity", "wrong intent parameters passed");
                Finish();
                return;
            }
            
            ShowCurrentItem();
        }

        protected override void ShowCurrentItem()
        {
            // The UI stays blocked until the UI-thread callback below, which runs after the
            // database reads and the extra photo loading are done.
            Helpers.BlockUi(this);

            Task.Factory.StartNew(() =>
                {
                    Attraction attraction = null;
                    ItemPhoto = null;
                    // Empty defaults: if the attraction has no AddressId above 0, this empty
                    // Address is passed on and the address line gets no street or postal part.
                    var attrAddress = new Address();
                    var attrArea = new Area();

                    int retrievedAttractionId = ItemIds[ItemIndex];

                    using (var db = SqlConnection.GetDatabase())
                    {
                        attraction = db.GetAttraction(retrievedAttractionId, LanguageCode);
                        if (attraction != null)
                        {
                            ItemPhoto = db.GetPhoto(attraction.MainPhotoId);
                            // FirstOrDefault gives null when no area in the current language has
                            // this AreaId; ShowAttraction checks for that.
                            attrArea = DataManager.Instance.GetAreas(LanguageCode).FirstOrDefault(a => a.AreaId == attraction.AreaId);
                            if (attraction.AddressId > 0)
                            {
                                attrAddress = db.GetAddress(attraction.AddressId);
                            }

                            ItemId = attraction.AttractionId;
                        }
                    }

                    // Runs on the worker thread after ItemId has been set and the database
                    // connection is closed.
                    RetrieveExtraPhotos();

                    RunOnUiThread(() =>
                        {
                            // A null attraction still reaches ShowAttraction, which logs it and
                            // finishes the activity.
                            ShowAttraction(attraction, attrAddress, attrArea, ItemPhoto);
                            Helpers.UnBlockUi();
                        });
                });
        }

        private void ShowAttraction(Attraction attraction, Address attractionAddress, Area attractionArea, Photo attractionPhoto)
        {
            if (attraction == null)
            {
                Log.Error("SeeDoDetailsActivity", "could not find attraction with the specified id");
                Finish();
                return;
            }

            ItemId = attraction.AttractionId;
            ItemPhoto = attractionPhoto;
            ItemUrl = attraction.Url;
            ItemTitle = attraction.Title;
            ItemReviews = attraction.TotalReviews;
            ItemFullDescr = attraction.Description;


            // Example: Street "Main", Number "5", Postal "123" and area "Center" give "Main 5,
            // 123, Center"; with no address and no area the text stays empty.
            ItemAddress = "";
            if (attractionAddress != null)
            {
                if (!string.IsNullOrEmpty(attractionAddress.Street))
                {
                    ItemAddress += string.Format("{0} {1}", attractionAddress.Street, attractionAddress.Number);
                }

                if (!string.IsNullOrEmpty(attractionAddress.Postal))
                {
                    ItemAddress = ItemAddress + ", " + attractionAddress.Postal;
                }
            }

            if (attractionArea != null && !string.IsNullOrEmpty(attractionArea.Title))
            {
                ItemAddress = (ItemAddress.Length > 0) ? ItemAddress + ", " + attractionArea.Title : attractionArea.Title;
            }

            ItemPhone = attraction.Phone;
            ItemEmail = attraction.Email;
            ItemLongitude = attraction.Longitude;
            ItemLatitude = attraction.Latitude;

            // Uses the coordinates set just above, so those lines must come first.
            SetupMiniMap(ItemLatitude, ItemLongitude, _listPointType);

            UpdateUi();
        }

        protected override void ShowMap()
        {
            var intent = new Intent(this, typeof(MapActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            // The id of the shown attraction, not its position in ItemIds, goes under
            // EXTRA_ITEM_INDEX, together with a one-element kind array.
            intent.PutExtra(Constants.EXTRA_ITEM_INDEX, ItemIds[ItemIndex]);
            intent.PutExtra(Constants.EXTRA_ITEMS_KIND, new[] { (int)_listPointType });
            StartActivity(intent);
        }
    }
}
