/*
 * Shows the details of one company picked from a list of ids passed in the intent. OnCreate reads
 * the type of list the user came from, colours the action bar for it and passes the launching
 * intent to OnNewIntent, which loads the matching favourites, reads the id array and index, and
 * calls ShowCurrentItem. ShowCurrentItem blocks the UI and loads the company, main photo, area and
 * address on a background task. It then switches to the UI thread, where ShowCompany copies the
 * values into the base-class properties, builds the address line and sets up the mini map before
 * UpdateUi. ShowMap opens MapActivity for the current id with the same list type.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;

namespace AthensGuide.Droid.Activities
{
    using Helpers = AthensGuide.Droid.Helpers;
    using Constants = AthensGuide.Droid.Data.Constants;

    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class CompanyDetailsActivity : DetailsActivityBase
    {
        private const string LogTag = "FoodFunDetailsActivity";
        /// <summary>
        /// Type of the list that opened this screen; it sets the action bar colour, the mini map
        /// markers and the kind sent to MapActivity, but not ItemKind.
        /// </summary>
        private Constants.PointType _listPointType;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetMainContentView(Resource.Layout.FoodAndDrinkDetailsActivity);

            // A missing extra reads as 0 and is cast as it stands; a value that matches no case
            // below keeps the default action bar colour.
            _listPointType = (Constants.PointType)Intent.GetIntExtra("garmelor.extra.IS_SHOPPING_COMPANY", 0);
            switch (_listPointType)
            {
                case Constants.PointType.FoodAndFun:
                    SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.tabs_light_orange));
                    break;
                case Constants.PointType.Shopping:
                    SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.tabs_light_green));
                    break;
                case Constants.PointType.Service:
                    SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.tabs_light_violet));
                    break;
                case Constants.PointType.GoOut:
                    SetActionbarColor(Helpers.GetColorFromResource(this, Resource.Color.tabs_light_blue));
                    break;
            }

            // ItemKind is Company for favourites, reviews and photos whatever _listPointType is; the
            // list type only affects colour and map markers.
            ItemKind = Constants.PointType.Company;
            // Sends the launching intent through the same loading path that an intent delivered to
            // an existing instance takes, so ItemKind must already be set.
            OnNewIntent(Intent);
            ToggleExtraPhotos(false);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // The favourites are filtered by ItemKind, which is why OnCreate sets ItemKind before
            // calling this method.
            ItemKindFavorites = DataManager.Instance.GetFavorites().Where(f => f.ObjectType == (int)ItemKind).ToList();
            ItemIndex = intent.GetIntExtra("garmelor.extra.ITEM_INDEX", 0);
            ItemIds = intent.GetIntArrayExtra("garmelor.extra.ITEMS_LIST");

            // A missing array or an index past its end logs an error and closes the screen; with
            // three ids, index 3 finishes here.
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
            // The UI stays blocked until the UI-thread callback at the end of the task calls
            // UnBlockUi.
            Helpers.BlockUi(this);
            Task.Factory.StartNew(() =>
            {
                Business.Models.Company company = null;
                ItemPhoto = null;
                // Empty defaults are used when the company has no address; the area may still
                // become null if FirstOrDefault finds no match, and ShowCompany checks for that.
                var companyAddress = new Address();
                var companyArea = new Area();
                var curId = ItemIds[ItemIndex];
                using (var database = SqlConnection.GetDatabase())
                {
                    company = database.GetCompany(curId, LanguageCode);
                    if (company != null)
                    {
                        ItemPhoto = database.GetPhoto(company.MainPhotoId);
                        companyArea =
                            DataManager.Instance.GetAreas(LanguageCode)
                                .FirstOrDefault(a => a.AreaId == company.AreaId);
                        if (company.AddressId > 0)
                        {
                            companyAddress = database.GetAddress(company.AddressId);
                        }
                    }
                }

                // Runs on the background thread after the database connection has been disposed.
                RetrieveExtraPhotos();

                RunOnUiThread(() =>
                {
                    ShowCompany(company, companyAddress, companyArea, ItemPhoto);
                    Helpers.UnBlockUi();
                });
            });
        }


        private void ShowCompany(Business.Models.Company company, Address address, Area area, Photo photo)
        {
            // UnBlockUi still runs after this early return, because the caller calls it once
            // ShowCompany returns.
            if (company == null)
            {
                Log.Error(LogTag, "could not find attraction with the specified id");
                Finish();
                return;
            }
            ItemId = company.CompanyId;
            ItemPhoto = photo;
            ItemUrl = company.Url;
            ItemTitle = company.Title;
            ItemReviews = company.TotalReviews;
            ItemFullDescr = company.Description;
            // Example: street "Main", number "5", postal "12345" and area "Centre" give "Main 5,
            // 12345, Centre".
            ItemAddress = "";
            if (address != null)
            {
                if (!string.IsNullOrEmpty(address.Street))
                {
                    ItemAddress += string.Format("{0} {1}", address.Street, address.Number);
                }
                if (!string.IsNullOrEmpty(address.Postal))
                {
                    ItemAddress += ", " + address.Postal;
                }
            }
            if (area != null && !string.IsNullOrEmpty(area.Title))
            {
                // The area is preceded by a comma only when a street or postal part came before
                // it.
                ItemAddress += ItemAddress.Length > 0 ? ", " + area.Title : area.Title;
            }
            ItemPhone = company.Phone;
            ItemEmail = company.Email;
            ItemLongitude = company.Longitude;
            ItemLatitude = company.Latitude;

            // Uses the list type rather than ItemKind, so the marker matches the list the user
            // came from.
            SetupMiniMap(ItemLatitude, ItemLongitude, _listPointType);

            UpdateUi();
        }

        protected override void ShowMap()
        {
            var intent = new Intent(this, typeof(MapActivity));
            intent.SetFlags(ActivityFlags.ReorderToFront);
            // The current item's id, not its index, is sent under the ITEM_INDEX key.
            intent.PutExtra("garmelor.extra.ITEM_INDEX", ItemIds[ItemIndex]);
            // The map expects an array of kinds; here it gets a single element.
            intent.PutExtra("garmelor.extra.ITEMS_KIND", new[] { (int)_listPointType });
            StartActivity(intent);
        }
    }
}
