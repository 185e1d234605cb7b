#pragma warning disable 1591

namespace AthensGuide.Droid {
    
    
    public partial class Resource {

        public class Layout {
            
            // aapt resource value: 0x7f040063
            public const int activity_hotel_details = 2130968675;
            
            // aapt resource value: 0x7f040064
            public const int ActivityCouponDetails = 2130968676;
            
            // aapt resource value: 0x7f040065
            public const int amenity_popup_row = 2130968677;
            
            // aapt resource value: 0x7f040066
            public const int calendar_day = 2130968678;
            
            // aapt resource value: 0x7f040067
            public const int calendar_layout = 2130968679;
            
            // aapt resource value: 0x7f040068
            public const int change_password_dialog = 2130968680;
            
            // aapt resource value: 0x7f040069
            public const int ClusterLayout = 2130968681;
            
            // aapt resource value: 0x7f04006a
            public const int CompanyDetailsLayout = 2130968682;
            
            // aapt resource value: 0x7f04006b
            public const int ContentTripsDaily = 2130968683;
            
            // aapt resource value: 0x7f04006c
            public const int ContentUsefulInfo = 2130968684;
            
            // aapt resource value: 0x7f04006d
            public const int coupon_congrats_layout = 2130968685;
            
            // aapt resource value: 0x7f04006e
            public const int coupons_layout = 2130968686;
            
            // aapt resource value: 0x7f04006f
            public const int CouponsDialog = 2130968687;
            
            // aapt resource value: 0x7f040070
            public const int description_dialog = 2130968688;
            
            // aapt resource value: 0x7f040071
            public const int dialog_app_hotel_filters = 2130968689;
            
            // aapt resource value: 0x7f040072
            public const int dialog_filters_useful_info = 2130968690;
            
            // aapt resource value: 0x7f040073
            public const int dialog_get_to_athens = 2130968691;
            
            // aapt resource value: 0x7f040074
            public const int dialog_gps = 2130968692;
            
            // aapt resource value: 0x7f040075
            public const int dialog_offline_content = 2130968693;
            
            // aapt resource value: 0x7f040076
            public const int dialog_offline_maps = 2130968694;
            
            // aapt resource value: 0x7f040077
            public const int dialog_reviews = 2130968695;
            
            // aapt resource value: 0x7f040078
            public const int dialog_see_do_filters = 2130968696;
            
            // aapt resource value: 0x7f040079
            public const int dialog_select_lang_progress = 2130968697;
            
            // aapt resource value: 0x7f04007a
            public const int dialog_select_language = 2130968698;
            
            // aapt resource value: 0x7f04007b
            public const int dialog_select_map_type = 2130968699;
            
            // aapt resource value: 0x7f04007c
            public const int dialog_select_map_type_item = 2130968700;
            
            // aapt resource value: 0x7f04007d
            public const int dialog_user_write_review = 2130968701;
            
            // aapt resource value: 0x7f04007e
            public const int DialogEventFilters = 2130968702;
            
            // aapt resource value: 0x7f04007f
            public const int DialogTypeFilters = 2130968703;
            
            // aapt resource value: 0x7f040080
            public const int EventDetailsActivity = 2130968704;
            
            // aapt resource value: 0x7f040081
            public const int filters_shopping_dialog = 2130968705;
            
            // aapt resource value: 0x7f040082
            public const int FiltersDescLayout = 2130968706;
            
            // aapt resource value: 0x7f040083
            public const int FiltersEntertainmentLayout = 2130968707;
            
            // aapt resource value: 0x7f040084
            public const int FoodAndDrinkDetailsActivity = 2130968708;
            
            // aapt resource value: 0x7f040085
            public const int forgot_password_dialog = 2130968709;
            
            // aapt resource value: 0x7f040086
            public const int fragment_entertainment_events = 2130968710;
            
            // aapt resource value: 0x7f040087
            public const int fragment_fav_host_restaurant = 2130968711;
            
            // aapt resource value: 0x7f040088
            public const int fragment_list = 2130968712;
            
            // aapt resource value: 0x7f040089
            public const int FragmentUsefulInfoLayout = 2130968713;
            
            // aapt resource value: 0x7f04008a
            public const int InfoboxLayout = 2130968714;
            
            // aapt resource value: 0x7f04008b
            public const int InfoboxSelectedHotelLayout = 2130968715;
            
            // aapt resource value: 0x7f04008c
            public const int item_category_child_attr = 2130968716;
            
            // aapt resource value: 0x7f04008d
            public const int item_category_group = 2130968717;
            
            // aapt resource value: 0x7f04008e
            public const int item_company = 2130968718;
            
            // aapt resource value: 0x7f04008f
            public const int item_coupon = 2130968719;
            
            // aapt resource value: 0x7f040090
            public const int layout_details = 2130968720;
            
            // aapt resource value: 0x7f040091
            public const int layout_favorites_shopping = 2130968721;
            
            // aapt resource value: 0x7f040092
            public const int layout_list_viewpager = 2130968722;
            
            // aapt resource value: 0x7f040093
            public const int layout_signup = 2130968723;
            
            // aapt resource value: 0x7f040094
            public const int LayoutActivityMainMenu = 2130968724;
            
            // aapt resource value: 0x7f040095
            public const int list_item_cat_child = 2130968725;
            
            // aapt resource value: 0x7f040096
            public const int list_item_cat_expandable = 2130968726;
            
            // aapt resource value: 0x7f040097
            public const int list_item_event = 2130968727;
            
            // aapt resource value: 0x7f040098
            public const int ListItem_Attraction_Activity = 2130968728;
            
            // aapt resource value: 0x7f040099
            public const int ListItem_Review = 2130968729;
            
            // aapt resource value: 0x7f04009a
            public const int ListItem_Route = 2130968730;
            
            // aapt resource value: 0x7f04009b
            public const int ListItem_RouteStop = 2130968731;
            
            // aapt resource value: 0x7f04009c
            public const int ListItem_SeeDo_Top = 2130968732;
            
            // aapt resource value: 0x7f04009d
            public const int ListItemFoodFunCategory = 2130968733;
            
            // aapt resource value: 0x7f04009e
            public const int ListItemListofAll = 2130968734;
            
            // aapt resource value: 0x7f04009f
            public const int ListItemMainCategory = 2130968735;
            
            // aapt resource value: 0x7f0400a0
            public const int ListParent = 2130968736;
            
            // aapt resource value: 0x7f0400a1
            public const int MapLayout = 2130968737;
            
            // aapt resource value: 0x7f0400a2
            public const int NavDrawer = 2130968738;
            
            // aapt resource value: 0x7f0400a3
            public const int page_actionbar_top = 2130968739;
            
            // aapt resource value: 0x7f0400a4
            public const int popup_menu_item = 2130968740;
            
            // aapt resource value: 0x7f0400a5
            public const int profile_dialog = 2130968741;
            
            // aapt resource value: 0x7f0400a6
            public const int RouteDetailedDetails = 2130968742;
            
            // aapt resource value: 0x7f0400a7
            public const int RouteStopItem = 2130968743;
            
            // aapt resource value: 0x7f0400a8
            public const int RouteStopLayout = 2130968744;
            
            // aapt resource value: 0x7f0400a9
            public const int SeeDoListViewWithEmptyView = 2130968745;
            
            // aapt resource value: 0x7f0400aa
            public const int selecct_language_item = 2130968746;
            
            // aapt resource value: 0x7f0400ab
            public const int select_language_item = 2130968747;
            
            // aapt resource value: 0x7f0400ac
            public const int setting_dialog = 2130968748;
            
            // aapt resource value: 0x7f0400ad
            public const int setting_language_dialog = 2130968749;
            
            // aapt resource value: 0x7f0400ae
            public const int ShowRoutes = 2130968750;
            
            // aapt resource value: 0x7f0400af
            public const int SmallInfoboxLayout = 2130968751;
            
            // aapt resource value: 0x7f0400b0
            public const int trip_daily_item = 2130968752;
            
            // aapt resource value: 0x7f0400b1
            public const int trip_daily_plan_item = 2130968753;
            
            // aapt resource value: 0x7f0400b2
            public const int trip_day_details = 2130968754;
            
            // aapt resource value: 0x7f0400b3
            public const int trip_list_item = 2130968755;
            
            // aapt resource value: 0x7f0400b4
            public const int trips = 2130968756;
            
            // aapt resource value: 0x7f0400b5
            public const int updated_content_dialog = 2130968757;
            
            // aapt resource value: 0x7f0400b6
            public const int Walkthrough = 2130968758;
            
            // aapt resource value: 0x7f040000
            public const int ActionBarBase = 2130968576;
            
            // aapt resource value: 0x7f040001
            public const int ClusterMarker = 2130968577;
            
            // aapt resource value: 0x7f040002
            public const int Coupons = 2130968578;
            
            // aapt resource value: 0x7f040003
            public const int CouponsDetails = 2130968579;
            
            // aapt resource value: 0x7f040004
            public const int CustomCalendarCell = 2130968580;
            
            // aapt resource value: 0x7f040005
            public const int CustomCalendarView = 2130968581;
            
            // aapt resource value: 0x7f040006
            public const int DialogClaimSuccess = 2130968582;
            
            // aapt resource value: 0x7f040007
            public const int DialogCoupons = 2130968583;
            
            // aapt resource value: 0x7f040008
            public const int DialogDescription = 2130968584;
            
            // aapt resource value: 0x7f040009
            public const int DialogEventsFilters = 2130968585;
            
            // aapt resource value: 0x7f04000a
            public const int DialogFoodFunFilters = 2130968586;
            
            // aapt resource value: 0x7f04000b
            public const int DialogForgotPassword = 2130968587;
            
            // aapt resource value: 0x7f04000c
            public const int DialogGetToAthens = 2130968588;
            
            // aapt resource value: 0x7f04000d
            public const int DialogGps = 2130968589;
            
            // aapt resource value: 0x7f04000e
            public const int DialogHotelsFilter = 2130968590;
            
            // aapt resource value: 0x7f04000f
            public const int DialogMapFilters = 2130968591;
            
            // aapt resource value: 0x7f040010
            public const int DialogMapTypeSelect = 2130968592;
            
            // aapt resource value: 0x7f040011
            public const int DialogOfflineContent = 2130968593;
            
            // aapt resource value: 0x7f040012
            public const int DialogOfflineMaps = 2130968594;
            
            // aapt resource value: 0x7f040013
            public const int DialogReviews = 2130968595;
            
            // aapt resource value: 0x7f040014
            public const int DialogSeeDoFilters = 2130968596;
            
            // aapt resource value: 0x7f040015
            public const int DialogSelectLanguage = 2130968597;
            
            // aapt resource value: 0x7f040016
            public const int DialogSettings = 2130968598;
            
            // aapt resource value: 0x7f040017
            public const int DialogSettingsLanguages = 2130968599;
            
            // aapt resource value: 0x7f040018
            public const int DialogSettingsPassword = 2130968600;
            
            // aapt resource value: 0x7f040019
            public const int DialogSettingsUserProfile = 2130968601;
            
            // aapt resource value: 0x7f04001a
            public const int DialogUpdatedContent = 2130968602;
            
            // aapt resource value: 0x7f04001b
            public const int DialogWriteReview = 2130968603;
            
            // aapt resource value: 0x7f04001c
            public const int EventDetails = 2130968604;
            
            // aapt resource value: 0x7f04001d
            public const int Events = 2130968605;
            
            // aapt resource value: 0x7f04001e
            public const int ExpandableListChildFoodFun = 2130968606;
            
            // aapt resource value: 0x7f04001f
            public const int ExpandableListGroupFilters = 2130968607;
            
            // aapt resource value: 0x7f040020
            public const int ExpandableListGroupFoodFun = 2130968608;
            
            // aapt resource value: 0x7f040021
            public const int Favorites = 2130968609;
            
            // aapt resource value: 0x7f040022
            public const int FiltersDescriptionView = 2130968610;
            
            // aapt resource value: 0x7f040023
            public const int FoodFunDetails = 2130968611;
            
            // aapt resource value: 0x7f040024
            public const int FragmentEntertainmentEvent = 2130968612;
            
            // aapt resource value: 0x7f040025
            public const int HotelDetails = 2130968613;
            
            // aapt resource value: 0x7f040026
            public const int Hotels = 2130968614;
            
            // aapt resource value: 0x7f040027
            public const int LayoutBottomMenu = 2130968615;
            
            // aapt resource value: 0x7f040028
            public const int LayoutBottomMenuBlue = 2130968616;
            
            // aapt resource value: 0x7f040029
            public const int LayoutDetailsActionbar = 2130968617;
            
            // aapt resource value: 0x7f04002a
            public const int LayoutDetailsAmenities = 2130968618;
            
            // aapt resource value: 0x7f04002b
            public const int LayoutDetailsBrowseBar = 2130968619;
            
            // aapt resource value: 0x7f04002c
            public const int LayoutDetailsContact = 2130968620;
            
            // aapt resource value: 0x7f04002d
            public const int LayoutDetailsDescription = 2130968621;
            
            // aapt resource value: 0x7f04002e
            public const int LayoutDetailsImage = 2130968622;
            
            // aapt resource value: 0x7f04002f
            public const int LayoutDetailsMiniMap = 2130968623;
            
            // aapt resource value: 0x7f040030
            public const int LayoutDetailsRatingsBar = 2130968624;
            
            // aapt resource value: 0x7f040031
            public const int LayoutDetailsUiButtons = 2130968625;
            
            // aapt resource value: 0x7f040032
            public const int LayoutFiltersDistance = 2130968626;
            
            // aapt resource value: 0x7f040033
            public const int LayoutHotelStars = 2130968627;
            
            // aapt resource value: 0x7f040034
            public const int LayoutListTabs = 2130968628;
            
            // aapt resource value: 0x7f040035
            public const int LayoutNavDrawer = 2130968629;
            
            // aapt resource value: 0x7f040036
            public const int LayoutPopup = 2130968630;
            
            // aapt resource value: 0x7f040037
            public const int ListItemAmenity = 2130968631;
            
            // aapt resource value: 0x7f040038
            public const int ListItemCoupons = 2130968632;
            
            // aapt resource value: 0x7f040039
            public const int ListItemEntertainmentEvent = 2130968633;
            
            // aapt resource value: 0x7f04003a
            public const int ListItemFavoriteEvent = 2130968634;
            
            // aapt resource value: 0x7f04003b
            public const int ListItemFavoriteTitle = 2130968635;
            
            // aapt resource value: 0x7f04003c
            public const int ListItemFoodFun = 2130968636;
            
            // aapt resource value: 0x7f04003d
            public const int ListItemGetToAthensChild = 2130968637;
            
            // aapt resource value: 0x7f04003e
            public const int ListItemGetToAthensGroup = 2130968638;
            
            // aapt resource value: 0x7f04003f
            public const int ListItemHotel = 2130968639;
            
            // aapt resource value: 0x7f040040
            public const int ListItemLanguages = 2130968640;
            
            // aapt resource value: 0x7f040041
            public const int ListItemMapTypeSelect = 2130968641;
            
            // aapt resource value: 0x7f040042
            public const int ListItemMyTrip = 2130968642;
            
            // aapt resource value: 0x7f040043
            public const int ListItemMyTripDaily = 2130968643;
            
            // aapt resource value: 0x7f040044
            public const int ListItemMyTripDayDetails = 2130968644;
            
            // aapt resource value: 0x7f040045
            public const int ListItemReview = 2130968645;
            
            // aapt resource value: 0x7f040046
            public const int ListItemRouteDetails = 2130968646;
            
            // aapt resource value: 0x7f040047
            public const int ListItemRoutes = 2130968647;
            
            // aapt resource value: 0x7f040048
            public const int ListItemSeeDo = 2130968648;
            
            // aapt resource value: 0x7f040049
            public const int ListItemSeeDoFiltered = 2130968649;
            
            // aapt resource value: 0x7f04004a
            public const int ListItemSelectLanguage = 2130968650;
            
            // aapt resource value: 0x7f04004b
            public const int Login = 2130968651;
            
            // aapt resource value: 0x7f04004c
            public const int Main = 2130968652;
            
            // aapt resource value: 0x7f04004d
            public const int MainMenu = 2130968653;
            
            // aapt resource value: 0x7f04004e
            public const int Map = 2130968654;
            
            // aapt resource value: 0x7f04004f
            public const int MarkerInfobox = 2130968655;
            
            // aapt resource value: 0x7f040050
            public const int MarkerInfoboxHotel = 2130968656;
            
            // aapt resource value: 0x7f040051
            public const int MarkerInfoboxRouteStop = 2130968657;
            
            // aapt resource value: 0x7f040052
            public const int MyRoutes = 2130968658;
            
            // aapt resource value: 0x7f040053
            public const int MyRoutesDetails = 2130968659;
            
            // aapt resource value: 0x7f040054
            public const int MyTrips = 2130968660;
            
            // aapt resource value: 0x7f040055
            public const int MyTripsDaily = 2130968661;
            
            // aapt resource value: 0x7f040056
            public const int MyTripsDayDetails = 2130968662;
            
            // aapt resource value: 0x7f040057
            public const int NavDrawerBase = 2130968663;
            
            // aapt resource value: 0x7f040058
            public const int NearMeSeekBar = 2130968664;
            
            // aapt resource value: 0x7f040059
            public const int PopupDialogSelectLanguage = 2130968665;
            
            // aapt resource value: 0x7f04005a
            public const int RouteMarker = 2130968666;
            
            // aapt resource value: 0x7f04005b
            public const int SeeDoDetails = 2130968667;
            
            // aapt resource value: 0x7f04005c
            public const int Shopping = 2130968668;
            
            // aapt resource value: 0x7f04005d
            public const int Signup = 2130968669;
            
            // aapt resource value: 0x7f04005e
            public const int SplashScreen = 2130968670;
            
            // aapt resource value: 0x7f04005f
            public const int SplashTabs = 2130968671;
            
            // aapt resource value: 0x7f040060
            public const int ViewPagerActivity = 2130968672;
            
            // aapt resource value: 0x7f040061
            public const int ViewPagerFragment = 2130968673;
            
            // aapt resource value: 0x7f040062
            public const int WeatherWidget = 2130968674;
            
            static Layout() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
        
        public class Mipmap {
            
            // aapt resource value: 0x7f030000
            public const int ic_launcher = 2130903040;
            
            static Mipmap() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Mipmap() {
            }
        }
        
        public class Raw {
            
            // aapt resource value: 0x7f060001
            public const int AthensGuide_DB = 2131099649;
            
            // aapt resource value: 0x7f060000
            public const int athensguidedb = 2131099648;
            
            static Raw() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Raw() {
            }
        }
        
        public class String {
            
            // aapt resource value: 0x7f0901d1
            public const int activitytitle = 2131296721;
            
            // aapt resource value: 0x7f0901d2
            public const int all_areas_const = 2131296722;
            
            // aapt resource value: 0x7f0901d3
            public const int all_yourownCONTENTHasBeenDeletedMessage = 2131296723;
            
            // aapt resource value: 0x7f0901d4
            public const int already_downloading_content = 2131296724;
            
            // aapt resource value: 0x7f0901d5
            public const int amea = 2131296725;
            
            // aapt resource value: 0x7f0901d6
            public const int another_download_process = 2131296726;
            
            // aapt resource value: 0x7f0901d7
            public const int api_PointType_FoodAndFun = 2131296727;
            
            // aapt resource value: 0x7f0901d8
            public const int App_Full_Language_Code = 2131296728;
            
            // aapt resource value: 0x7f0901d9
            public const int app_name = 2131296729;
            
            // aapt resource value: 0x7f0901da
            public const int appLanguageCode = 2131296730;
            
            // aapt resource value: 0x7f0901db
            public const int AppLanguageCode = 2131296731;
            
            // aapt resource value: 0x7f0901dc
            public const int area = 2131296732;
            
            // aapt resource value: 0x7f0901dd
            public const int areaLabels = 2131296733;
            
            // aapt resource value: 0x7f0901de
            public const int areas = 2131296734;
            
            // aapt resource value: 0x7f0901df
            public const int attiki_athens_guide = 2131296735;
            
            // aapt resource value: 0x7f0901e0
            public const int attraction_price = 2131296736;
            
            // aapt resource value: 0x7f0901e1
            public const int Cancel = 2131296737;
            
            // aapt resource value: 0x7f0901e2
            public const int cannot_be_executed_if_another_download_runn = 2131296738;
            
            // aapt resource value: 0x7f0901e3
            public const int card_price_format = 2131296739;
            
            // aapt resource value: 0x7f0901e4
            public const int categories = 2131296740;
            
            // aapt resource value: 0x7f0901e5
            public const int categories_format_selected = 2131296741;
            
            // aapt resource value: 0x7f0901e6
            public const int CategoriesRestaurants = 2131296742;
            
            // aapt resource value: 0x7f0901e7
            public const int category_screen_name_entertainment = 2131296743;
            
            // aapt resource value: 0x7f0901e8
            public const int cats_selected = 2131296744;
            
            // aapt resource value: 0x7f0901e9
            public const int CenterDistance = 2131296745;
            
            // aapt resource value: 0x7f0901ea
            public const int change_password = 2131296746;
            
            // aapt resource value: 0x7f0901eb
            public const int change_password_failed = 2131296747;
            
            // aapt resource value: 0x7f0901ec
            public const int changes_to_user_have_been_imported = 2131296748;
            
            // aapt resource value: 0x7f0901ed
            public const int claim = 2131296749;
            
            // aapt resource value: 0x7f0901ee
            public const int claimed_coupons = 2131296750;
            
            // aapt resource value: 0x7f0901ef
            public const int clear_filters = 2131296751;
            
            // aapt resource value: 0x7f0901f0
            public const int Common_NoResults = 2131296752;
            
            // aapt resource value: 0x7f0901f1
            public const int conference_rooms = 2131296753;
            
            // aapt resource value: 0x7f0901f2
            public const int ConnectionRequired = 2131296754;
            
            // aapt resource value: 0x7f0901f3
            public const int couponUsed = 2131296755;
            
            // aapt resource value: 0x7f0901f4
            public const int culture = 2131296756;
            
            // aapt resource value: 0x7f0901f5
            public const int culture_short = 2131296757;
            
            // aapt resource value: 0x7f0901f6
            public const int CurrentFormatOfTotal = 2131296758;
            
            // aapt resource value: 0x7f0901f7
            public const int CurrentLanguageCode = 2131296759;
            
            // aapt resource value: 0x7f0901f8
            public const int day = 2131296760;
            
            // aapt resource value: 0x7f0901f9
            public const int day_trip_category = 2131296761;
            
            // aapt resource value: 0x7f0901fa
            public const int DayNumberFormat = 2131296762;
            
            // aapt resource value: 0x7f0901fb
            public const int DaysFormat = 2131296763;
            
            // aapt resource value: 0x7f0901fc
            public const int dialog_get_right_at_airport_arrival = 2131296764;
            
            // aapt resource value: 0x7f0901fd
            public const int dialog_get_right_at_airport_dept_airport = 2131296765;
            
            // aapt resource value: 0x7f0901fe
            public const int dialog_get_right_at_airport_stops = 2131296766;
            
            // aapt resource value: 0x7f0901ff
            public const int dialog_negative = 2131296767;
            
            // aapt resource value: 0x7f090200
            public const int dialog_positive = 2131296768;
            
            // aapt resource value: 0x7f090201
            public const int dialog_write_review_empty_title = 2131296769;
            
            // aapt resource value: 0x7f090202
            public const int dialog_write_review_failed = 2131296770;
            
            // aapt resource value: 0x7f090203
            public const int dialog_write_review_no_connection = 2131296771;
            
            // aapt resource value: 0x7f090204
            public const int dialog_write_review_success = 2131296772;
            
            // aapt resource value: 0x7f090205
            public const int DialogFiltersTitleAll = 2131296773;
            
            // aapt resource value: 0x7f090206
            public const int DialogHotelFiltersSelectedAreas = 2131296774;
            
            // aapt resource value: 0x7f090207
            public const int DialogReviewsNoReviews = 2131296775;
            
            // aapt resource value: 0x7f090208
            public const int DialogReviewsOneReview = 2131296776;
            
            // aapt resource value: 0x7f090209
            public const int DialogReviewsReviews = 2131296777;
            
            // aapt resource value: 0x7f09020a
            public const int DialogSeeDoFiltersCategoriesTitle = 2131296778;
            
            // aapt resource value: 0x7f09020b
            public const int DialogSelectMapTypeEvents = 2131296779;
            
            // aapt resource value: 0x7f09020c
            public const int DialogSelectMapTypeFoodFun = 2131296780;
            
            // aapt resource value: 0x7f09020d
            public const int DialogSelectMapTypeHotels = 2131296781;
            
            // aapt resource value: 0x7f09020e
            public const int DialogSelectMapTypeSeeDo = 2131296782;
            
            // aapt resource value: 0x7f09020f
            public const int DirectionMsg = 2131296783;
            
            // aapt resource value: 0x7f090210
            public const int distance_away = 2131296784;
            
            // aapt resource value: 0x7f090211
            public const int distance_center = 2131296785;
            
            // aapt resource value: 0x7f090212
            public const int DistanceFormat = 2131296786;
            
            // aapt resource value: 0x7f090213
            public const int DistanceMetersFromMonastiraki = 2131296787;
            
            // aapt resource value: 0x7f090214
            public const int DistanceMetersFromYou = 2131296788;
            
            // aapt resource value: 0x7f090215
            public const int done = 2131296789;
            
            // aapt resource value: 0x7f090216
            public const int download_app_content = 2131296790;
            
            // aapt resource value: 0x7f090217
            public const int download_content_completed = 2131296791;
            
            // aapt resource value: 0x7f090218
            public const int download_content_failed = 2131296792;
            
            // aapt resource value: 0x7f090219
            public const int downloaded_content_failure = 2131296793;
            
            // aapt resource value: 0x7f09021a
            public const int downloaded_content_success = 2131296794;
            
            // aapt resource value: 0x7f09021b
            public const int downloading_content = 2131296795;
            
            // aapt resource value: 0x7f09021c
            public const int downloading_weather = 2131296796;
            
            // aapt resource value: 0x7f09021d
            public const int DownloadUserContentFailed = 2131296797;
            
            // aapt resource value: 0x7f09021e
            public const int DownloadUserContentSuccess = 2131296798;
            
            // aapt resource value: 0x7f09021f
            public const int DurationHourFormat = 2131296799;
            
            // aapt resource value: 0x7f090220
            public const int DurationMinutesFormat = 2131296800;
            
            // aapt resource value: 0x7f090221
            public const int eat_drink_title = 2131296801;
            
            // aapt resource value: 0x7f090222
            public const int emailMalformed = 2131296802;
            
            // aapt resource value: 0x7f090223
            public const int entertainment_title = 2131296803;
            
            // aapt resource value: 0x7f090224
            public const int error = 2131296804;
            
            // aapt resource value: 0x7f090225
            public const int error_find_account = 2131296805;
            
            // aapt resource value: 0x7f090226
            public const int error_happened = 2131296806;
            
            // aapt resource value: 0x7f090227
            public const int error_request_pass_change = 2131296807;
            
            // aapt resource value: 0x7f090228
            public const int event_main_screen_credentials_date_header = 2131296808;
            
            // aapt resource value: 0x7f090229
            public const int event_main_screen_date_header = 2131296809;
            
            // aapt resource value: 0x7f09022a
            public const int extra_photos_deleted = 2131296810;
            
            // aapt resource value: 0x7f09022b
            public const int field_is_required_to_be_filled = 2131296811;
            
            // aapt resource value: 0x7f09022c
            public const int field_required_error_message = 2131296812;
            
            // aapt resource value: 0x7f09022d
            public const int filters_check_boxes_cancel = 2131296813;
            
            // aapt resource value: 0x7f09022e
            public const int filters_check_boxes_ok = 2131296814;
            
            // aapt resource value: 0x7f09022f
            public const int filtersEntertainmentTitle = 2131296815;
            
            // aapt resource value: 0x7f090230
            public const int forgot_password = 2131296816;
            
            // aapt resource value: 0x7f090231
            public const int FormatDistanceCenter = 2131296817;
            
            // aapt resource value: 0x7f090232
            public const int FormatDistanceHere = 2131296818;
            
            // aapt resource value: 0x7f090233
            public const int FromToDatesFormat = 2131296819;
            
            // aapt resource value: 0x7f090234
            public const int GetToAthens_extended = 2131296820;
            
            // aapt resource value: 0x7f090235
            public const int GetToAthens_route = 2131296821;
            
            // aapt resource value: 0x7f090236
            public const int hotel_stars_format = 2131296822;
            
            // aapt resource value: 0x7f090237
            public const int hour_format_multiple = 2131296823;
            
            // aapt resource value: 0x7f090238
            public const int hour_format_single = 2131296824;
            
            // aapt resource value: 0x7f090239
            public const int htl_List = 2131296825;
            
            // aapt resource value: 0x7f09023a
            public const int humidity = 2131296826;
            
            // aapt resource value: 0x7f09023b
            public const int internet = 2131296827;
            
            // aapt resource value: 0x7f09023c
            public const int internet_message = 2131296828;
            
            // aapt resource value: 0x7f09023d
            public const int invalid_email_error_message = 2131296829;
            
            // aapt resource value: 0x7f09023e
            public const int invalid_user_pass = 2131296830;
            
            // aapt resource value: 0x7f09023f
            public const int InvalidCoords = 2131296831;
            
            // aapt resource value: 0x7f090240
            public const int key_language_code = 2131296832;
            
            // aapt resource value: 0x7f090241
            public const int km_format = 2131296833;
            
            // aapt resource value: 0x7f090242
            public const int language = 2131296834;
            
            // aapt resource value: 0x7f090243
            public const int language_code = 2131296835;
            
            // aapt resource value: 0x7f090244
            public const int languageCode = 2131296836;
            
            // aapt resource value: 0x7f090245
            public const int last_sync_date = 2131296837;
            
            // aapt resource value: 0x7f090246
            public const int locale_code = 2131296838;
            
            // aapt resource value: 0x7f090247
            public const int LoginRequiredForAction = 2131296839;
            
            // aapt resource value: 0x7f090248
            public const int map_filters_activity = 2131296840;
            
            // aapt resource value: 0x7f090249
            public const int map_filters_entertainment = 2131296841;
            
            // aapt resource value: 0x7f09024a
            public const int map_filters_foodfun = 2131296842;
            
            // aapt resource value: 0x7f09024b
            public const int map_filters_hotels = 2131296843;
            
            // aapt resource value: 0x7f09024c
            public const int map_filters_shopping = 2131296844;
            
            // aapt resource value: 0x7f09024d
            public const int map_filters_sights = 2131296845;
            
            // aapt resource value: 0x7f09024e
            public const int map_filters_useful = 2131296846;
            
            // aapt resource value: 0x7f09024f
            public const int maps_already_downloaded = 2131296847;
            
            // aapt resource value: 0x7f090250
            public const int menu_food_fun = 2131296848;
            
            // aapt resource value: 0x7f090251
            public const int menu_map_discounts = 2131296849;
            
            // aapt resource value: 0x7f090252
            public const int meters_format = 2131296850;
            
            // aapt resource value: 0x7f090253
            public const int mins_format_multiple = 2131296851;
            
            // aapt resource value: 0x7f090254
            public const int mins_format_single = 2131296852;
            
            // aapt resource value: 0x7f090255
            public const int month = 2131296853;
            
            // aapt resource value: 0x7f090256
            public const int my_categories = 2131296854;
            
            // aapt resource value: 0x7f090257
            public const int my_coupons = 2131296855;
            
            // aapt resource value: 0x7f090258
            public const int nearby_points_show = 2131296856;
            
            // aapt resource value: 0x7f090259
            public const int nearby_points_show_close = 2131296857;
            
            // aapt resource value: 0x7f09025a
            public const int networkConnectionMissing = 2131296858;
            
            // aapt resource value: 0x7f09025b
            public const int No = 2131296859;
            
            // aapt resource value: 0x7f09025c
            public const int no = 2131296860;
            
            // aapt resource value: 0x7f09025d
            public const int no_connection_error_loggin = 2131296861;
            
            // aapt resource value: 0x7f09025e
            public const int no_connectivity = 2131296862;
            
            // aapt resource value: 0x7f09025f
            public const int no_downloadable_content_found = 2131296863;
            
            // aapt resource value: 0x7f090260
            public const int no_earth = 2131296864;
            
            // aapt resource value: 0x7f090261
            public const int no_internet = 2131296865;
            
            // aapt resource value: 0x7f090262
            public const int no_internet_message = 2131296866;
            
            // aapt resource value: 0x7f090263
            public const int NoBookUrlFound = 2131296867;
            
            // aapt resource value: 0x7f090264
            public const int NoConnectionMessage = 2131296868;
            
            // aapt resource value: 0x7f090265
            public const int NoEmailClient = 2131296869;
            
            // aapt resource value: 0x7f090266
            public const int NoEmailFound = 2131296870;
            
            // aapt resource value: 0x7f090267
            public const int NoMapClient = 2131296871;
            
            // aapt resource value: 0x7f090268
            public const int NoPhoneFound = 2131296872;
            
            // aapt resource value: 0x7f090269
            public const int NoUrlFound = 2131296873;
            
            // aapt resource value: 0x7f09026a
            public const int numOfCategoriesSelected = 2131296874;
            
            // aapt resource value: 0x7f09026b
            public const int offline_content_is_already_updated = 2131296875;
            
            // aapt resource value: 0x7f09026c
            public const int offline_map_available = 2131296876;
            
            // aapt resource value: 0x7f09026d
            public const int ok = 2131296877;
            
            // aapt resource value: 0x7f09026e
            public const int Ok = 2131296878;
            
            // aapt resource value: 0x7f09026f
            public const int out_of_athens_error = 2131296879;
            
            // aapt resource value: 0x7f090270
            public const int passwordMatch = 2131296880;
            
            // aapt resource value: 0x7f090271
            public const int pet_friendly = 2131296881;
            
            // aapt resource value: 0x7f090272
            public const int planList_General_Route = 2131296882;
            
            // aapt resource value: 0x7f090273
            public const int planList_Internal_Route = 2131296883;
            
            // aapt resource value: 0x7f090274
            public const int PreviousDownloadNotFinished = 2131296884;
            
            // aapt resource value: 0x7f090275
            public const int prices = 2131296885;
            
            // aapt resource value: 0x7f090276
            public const int rating = 2131296886;
            
            // aapt resource value: 0x7f090277
            public const int ReadLess = 2131296887;
            
            // aapt resource value: 0x7f090278
            public const int ReadMore = 2131296888;
            
            // aapt resource value: 0x7f090279
            public const int repupation_amazing = 2131296889;
            
            // aapt resource value: 0x7f09027a
            public const int repupation_excellent = 2131296890;
            
            // aapt resource value: 0x7f09027b
            public const int repupation_fantastic = 2131296891;
            
            // aapt resource value: 0x7f09027c
            public const int repupation_good = 2131296892;
            
            // aapt resource value: 0x7f09027d
            public const int repupation_mindBlowing = 2131296893;
            
            // aapt resource value: 0x7f09027e
            public const int repupation_veryGood = 2131296894;
            
            // aapt resource value: 0x7f09027f
            public const int repupation_wonderful = 2131296895;
            
            // aapt resource value: 0x7f090280
            public const int response_error = 2131296896;
            
            // aapt resource value: 0x7f090281
            public const int Review = 2131296897;
            
            // aapt resource value: 0x7f090282
            public const int Reviews = 2131296898;
            
            // aapt resource value: 0x7f090283
            public const int RouteDurationFormat = 2131296899;
            
            // aapt resource value: 0x7f090284
            public const int routes_header = 2131296900;
            
            // aapt resource value: 0x7f090285
            public const int routestop_final = 2131296901;
            
            // aapt resource value: 0x7f090286
            public const int routestop_intermediate = 2131296902;
            
            // aapt resource value: 0x7f090287
            public const int seeandDoTab = 2131296903;
            
            // aapt resource value: 0x7f090288
            public const int select_all_that_apply = 2131296904;
            
            // aapt resource value: 0x7f090289
            public const int SelectLanguageErrorDontHaveItInternet = 2131296905;
            
            // aapt resource value: 0x7f09028a
            public const int SelectShareMethod = 2131296906;
            
            // aapt resource value: 0x7f09028b
            public const int shopping_categories_header_text = 2131296907;
            
            // aapt resource value: 0x7f09028c
            public const int shopping_other_category = 2131296908;
            
            // aapt resource value: 0x7f09028d
            public const int shoppingtitle = 2131296909;
            
            // aapt resource value: 0x7f09028e
            public const int signupError = 2131296910;
            
            // aapt resource value: 0x7f09028f
            public const int SiteName = 2131296911;
            
            // aapt resource value: 0x7f090290
            public const int some_of_are_selected = 2131296912;
            
            // aapt resource value: 0x7f090291
            public const int sort_by_citycenter = 2131296913;
            
            // aapt resource value: 0x7f090292
            public const int sort_by_selecedareas = 2131296914;
            
            // aapt resource value: 0x7f090293
            public const int sorting_pref_sort_title = 2131296915;
            
            // aapt resource value: 0x7f090294
            public const int StartDownloadUserContent = 2131296916;
            
            // aapt resource value: 0x7f090295
            public const int str_all = 2131296917;
            
            // aapt resource value: 0x7f090296
            public const int str_cancel = 2131296918;
            
            // aapt resource value: 0x7f090297
            public const int str_clear = 2131296919;
            
            // aapt resource value: 0x7f090298
            public const int str_done = 2131296920;
            
            // aapt resource value: 0x7f090299
            public const int str_event_select_from_date = 2131296921;
            
            // aapt resource value: 0x7f09029a
            public const int str_event_select_kind = 2131296922;
            
            // aapt resource value: 0x7f09029b
            public const int str_event_select_to_date = 2131296923;
            
            // aapt resource value: 0x7f09029c
            public const int str_events = 2131296924;
            
            // aapt resource value: 0x7f09029d
            public const int str_food_fun = 2131296925;
            
            // aapt resource value: 0x7f09029e
            public const int str_food_fun_select_type = 2131296926;
            
            // aapt resource value: 0x7f09029f
            public const int str_n_items_selected = 2131296927;
            
            // aapt resource value: 0x7f0902a0
            public const int str_select_more_than_one = 2131296928;
            
            // aapt resource value: 0x7f0902a1
            public const int subcategories = 2131296929;
            
            // aapt resource value: 0x7f0902a2
            public const int subcategory = 2131296930;
            
            // aapt resource value: 0x7f0902a3
            public const int success = 2131296931;
            
            // aapt resource value: 0x7f0902a4
            public const int tab_all = 2131296932;
            
            // aapt resource value: 0x7f0902a5
            public const int temperature = 2131296933;
            
            // aapt resource value: 0x7f0902a6
            public const int title_favorites = 2131296934;
            
            // aapt resource value: 0x7f0902a7
            public const int TitleTrips = 2131296935;
            
            // aapt resource value: 0x7f0902a8
            public const int to_see_do = 2131296936;
            
            // aapt resource value: 0x7f0902a9
            public const int today = 2131296937;
            
            // aapt resource value: 0x7f0902aa
            public const int trip_from_to = 2131296938;
            
            // aapt resource value: 0x7f0902ab
            public const int TripDayBrowserStringFormat = 2131296939;
            
            // aapt resource value: 0x7f0902ac
            public const int TripDayDurationHoursFormat = 2131296940;
            
            // aapt resource value: 0x7f0902ad
            public const int TripDayDurationMinsFormat = 2131296941;
            
            // aapt resource value: 0x7f0902ae
            public const int TripDayNoteSaveErrorMessage = 2131296942;
            
            // aapt resource value: 0x7f0902af
            public const int turn_wireless_connection = 2131296943;
            
            // aapt resource value: 0x7f0902b0
            public const int tw_bottom_navigation_popular_routes = 2131296944;
            
            // aapt resource value: 0x7f0902b1
            public const int tw_error_no_internet = 2131296945;
            
            // aapt resource value: 0x7f0902b2
            public const int tw_language = 2131296946;
            
            // aapt resource value: 0x7f0902b3
            public const int tw_no_new_updates_available = 2131296947;
            
            // aapt resource value: 0x7f0902b4
            public const int tw_route_details_days = 2131296948;
            
            // aapt resource value: 0x7f0902b5
            public const int tw_route_details_label_show_less = 2131296949;
            
            // aapt resource value: 0x7f0902b6
            public const int tw_route_details_label_show_more = 2131296950;
            
            // aapt resource value: 0x7f0902b7
            public const int txt_rating_review = 2131296951;
            
            // aapt resource value: 0x7f0902b8
            public const int txt_rating_reviews = 2131296952;
            
            // aapt resource value: 0x7f0902b9
            public const int txt_total_distance = 2131296953;
            
            // aapt resource value: 0x7f0902ba
            public const int txt_total_distance_from = 2131296954;
            
            // aapt resource value: 0x7f0902bb
            public const int uknownerError = 2131296955;
            
            // aapt resource value: 0x7f0902bc
            public const int useful_info = 2131296956;
            
            // aapt resource value: 0x7f0902bd
            public const int useful_info_more_info = 2131296957;
            
            // aapt resource value: 0x7f0902be
            public const int usefulInfo = 2131296958;
            
            // aapt resource value: 0x7f0902bf
            public const int validateBothCouponsEntered = 2131296959;
            
            // aapt resource value: 0x7f0902c0
            public const int valueNoEmpty = 2131296960;
            
            // aapt resource value: 0x7f0902c1
            public const int wait_for_content_download = 2131296961;
            
            // aapt resource value: 0x7f0902c2
            public const int walkthrough_splash_azureProject = 2131296962;
            
            // aapt resource value: 0x7f0902c3
            public const int walkthrough_splash_ourProject = 2131296963;
            
            // aapt resource value: 0x7f0902c4
            public const int walkthrough_splash_personalizedTrip = 2131296964;
            
            // aapt resource value: 0x7f0902c5
            public const int weather_downloaded_error = 2131296965;
            
            // aapt resource value: 0x7f0902c6
            public const int weather_downloaded_successfully = 2131296966;
            
            // aapt resource value: 0x7f0902c7
            public const int WebServiceOpenWeatherMapApiKey = 2131296967;
            
            // aapt resource value: 0x7f0902c8
            public const int week = 2131296968;
            
            // aapt resource value: 0x7f0902c9
            public const int wind = 2131296969;
            
            // aapt resource value: 0x7f0902ca
            public const int wind_east = 2131296970;
            
            // aapt resource value: 0x7f0902cb
            public const int wind_north = 2131296971;
            
            // aapt resource value: 0x7f0902cc
            public const int wind_northeast = 2131296972;
            
            // aapt resource value: 0x7f0902cd
            public const int wind_northwest = 2131296973;
            
            // aapt resource value: 0x7f0902ce
            public const int wind_south = 2131296974;
            
            // aapt resource value: 0x7f0902cf
            public const int wind_southeast = 2131296975;
            
            // aapt resource value: 0x7f0902d0
            public const int wind_southwest = 2131296976;
            
            // aapt resource value: 0x7f0902d1
            public const int wind_west = 2131296977;
            
            // aapt resource value: 0x7f0902d2
            public const int year = 2131296978;
            
            // aapt resource value: 0x7f090001
            public const int ApplicationName = 2131296257;
            
            // aapt resource value: 0x7f090000
            public const int Hello = 2131296256;
            
            // aapt resource value: 0x7f09000d
            public const int LanguageCode = 2131296269;
            
            // aapt resource value: 0x7f090041
            public const int activities = 2131296321;
            
            // aapt resource value: 0x7f090034
            public const int address = 2131296308;
            
            // aapt resource value: 0x7f09003f
            public const int all = 2131296319;
            
            // aapt resource value: 0x7f090130
            public const int amenity_10 = 2131296560;
            
            // aapt resource value: 0x7f090172
            public const int amenity_100 = 2131296626;
            
            // aapt resource value: 0x7f090173
            public const int amenity_102 = 2131296627;
            
            // aapt resource value: 0x7f090174
            public const int amenity_103 = 2131296628;
            
            // aapt resource value: 0x7f090175
            public const int amenity_104 = 2131296629;
            
            // aapt resource value: 0x7f090176
            public const int amenity_105 = 2131296630;
            
            // aapt resource value: 0x7f090177
            public const int amenity_107 = 2131296631;
            
            // aapt resource value: 0x7f090178
            public const int amenity_108 = 2131296632;
            
            // aapt resource value: 0x7f090131
            public const int amenity_11 = 2131296561;
            
            // aapt resource value: 0x7f090179
            public const int amenity_110 = 2131296633;
            
            // aapt resource value: 0x7f09017a
            public const int amenity_112 = 2131296634;
            
            // aapt resource value: 0x7f09017b
            public const int amenity_113 = 2131296635;
            
            // aapt resource value: 0x7f09017c
            public const int amenity_114 = 2131296636;
            
            // aapt resource value: 0x7f09017d
            public const int amenity_115 = 2131296637;
            
            // aapt resource value: 0x7f090132
            public const int amenity_12 = 2131296562;
            
            // aapt resource value: 0x7f09017e
            public const int amenity_120 = 2131296638;
            
            // aapt resource value: 0x7f09017f
            public const int amenity_122 = 2131296639;
            
            // aapt resource value: 0x7f090180
            public const int amenity_123 = 2131296640;
            
            // aapt resource value: 0x7f090181
            public const int amenity_124 = 2131296641;
            
            // aapt resource value: 0x7f090182
            public const int amenity_125 = 2131296642;
            
            // aapt resource value: 0x7f090183
            public const int amenity_126 = 2131296643;
            
            // aapt resource value: 0x7f090184
            public const int amenity_128 = 2131296644;
            
            // aapt resource value: 0x7f090185
            public const int amenity_129 = 2131296645;
            
            // aapt resource value: 0x7f090186
            public const int amenity_130 = 2131296646;
            
            // aapt resource value: 0x7f090187
            public const int amenity_133 = 2131296647;
            
            // aapt resource value: 0x7f090188
            public const int amenity_134 = 2131296648;
            
            // aapt resource value: 0x7f090189
            public const int amenity_135 = 2131296649;
            
            // aapt resource value: 0x7f09018a
            public const int amenity_136 = 2131296650;
            
            // aapt resource value: 0x7f09018b
            public const int amenity_137 = 2131296651;
            
            // aapt resource value: 0x7f09018c
            public const int amenity_138 = 2131296652;
            
            // aapt resource value: 0x7f09018d
            public const int amenity_139 = 2131296653;
            
            // aapt resource value: 0x7f09018e
            public const int amenity_140 = 2131296654;
            
            // aapt resource value: 0x7f09018f
            public const int amenity_141 = 2131296655;
            
            // aapt resource value: 0x7f090190
            public const int amenity_142 = 2131296656;
            
            // aapt resource value: 0x7f090191
            public const int amenity_143 = 2131296657;
            
            // aapt resource value: 0x7f090192
            public const int amenity_144 = 2131296658;
            
            // aapt resource value: 0x7f090193
            public const int amenity_145 = 2131296659;
            
            // aapt resource value: 0x7f090194
            public const int amenity_146 = 2131296660;
            
            // aapt resource value: 0x7f090195
            public const int amenity_147 = 2131296661;
            
            // aapt resource value: 0x7f090196
            public const int amenity_148 = 2131296662;
            
            // aapt resource value: 0x7f090197
            public const int amenity_151 = 2131296663;
            
            // aapt resource value: 0x7f090198
            public const int amenity_152 = 2131296664;
            
            // aapt resource value: 0x7f090199
            public const int amenity_153 = 2131296665;
            
            // aapt resource value: 0x7f09019a
            public const int amenity_154 = 2131296666;
            
            // aapt resource value: 0x7f09019b
            public const int amenity_156 = 2131296667;
            
            // aapt resource value: 0x7f09019c
            public const int amenity_157 = 2131296668;
            
            // aapt resource value: 0x7f09019d
            public const int amenity_159 = 2131296669;
            
            // aapt resource value: 0x7f090133
            public const int amenity_16 = 2131296563;
            
            // aapt resource value: 0x7f09019e
            public const int amenity_161 = 2131296670;
            
            // aapt resource value: 0x7f09019f
            public const int amenity_162 = 2131296671;
            
            // aapt resource value: 0x7f0901a0
            public const int amenity_163 = 2131296672;
            
            // aapt resource value: 0x7f0901a1
            public const int amenity_164 = 2131296673;
            
            // aapt resource value: 0x7f0901a2
            public const int amenity_165 = 2131296674;
            
            // aapt resource value: 0x7f0901a3
            public const int amenity_166 = 2131296675;
            
            // aapt resource value: 0x7f0901a4
            public const int amenity_167 = 2131296676;
            
            // aapt resource value: 0x7f0901a5
            public const int amenity_168 = 2131296677;
            
            // aapt resource value: 0x7f0901a6
            public const int amenity_169 = 2131296678;
            
            // aapt resource value: 0x7f090134
            public const int amenity_17 = 2131296564;
            
            // aapt resource value: 0x7f0901a7
            public const int amenity_171 = 2131296679;
            
            // aapt resource value: 0x7f0901a8
            public const int amenity_172 = 2131296680;
            
            // aapt resource value: 0x7f0901a9
            public const int amenity_174 = 2131296681;
            
            // aapt resource value: 0x7f0901aa
            public const int amenity_175 = 2131296682;
            
            // aapt resource value: 0x7f0901ab
            public const int amenity_176 = 2131296683;
            
            // aapt resource value: 0x7f0901ac
            public const int amenity_177 = 2131296684;
            
            // aapt resource value: 0x7f0901ad
            public const int amenity_179 = 2131296685;
            
            // aapt resource value: 0x7f090135
            public const int amenity_18 = 2131296565;
            
            // aapt resource value: 0x7f0901ae
            public const int amenity_180 = 2131296686;
            
            // aapt resource value: 0x7f0901af
            public const int amenity_181 = 2131296687;
            
            // aapt resource value: 0x7f0901b0
            public const int amenity_182 = 2131296688;
            
            // aapt resource value: 0x7f0901b1
            public const int amenity_183 = 2131296689;
            
            // aapt resource value: 0x7f0901b2
            public const int amenity_184 = 2131296690;
            
            // aapt resource value: 0x7f0901b3
            public const int amenity_185 = 2131296691;
            
            // aapt resource value: 0x7f0901b4
            public const int amenity_186 = 2131296692;
            
            // aapt resource value: 0x7f0901b5
            public const int amenity_187 = 2131296693;
            
            // aapt resource value: 0x7f090136
            public const int amenity_19 = 2131296566;
            
            // aapt resource value: 0x7f0901b6
            public const int amenity_190 = 2131296694;
            
            // aapt resource value: 0x7f0901b7
            public const int amenity_191 = 2131296695;
            
            // aapt resource value: 0x7f0901b8
            public const int amenity_192 = 2131296696;
            
            // aapt resource value: 0x7f0901b9
            public const int amenity_193 = 2131296697;
            
            // aapt resource value: 0x7f0901ba
            public const int amenity_194 = 2131296698;
            
            // aapt resource value: 0x7f0901bb
            public const int amenity_195 = 2131296699;
            
            // aapt resource value: 0x7f0901bc
            public const int amenity_196 = 2131296700;
            
            // aapt resource value: 0x7f0901bd
            public const int amenity_197 = 2131296701;
            
            // aapt resource value: 0x7f0901be
            public const int amenity_198 = 2131296702;
            
            // aapt resource value: 0x7f0901bf
            public const int amenity_199 = 2131296703;
            
            // aapt resource value: 0x7f090137
            public const int amenity_20 = 2131296567;
            
            // aapt resource value: 0x7f0901c0
            public const int amenity_200 = 2131296704;
            
            // aapt resource value: 0x7f0901c1
            public const int amenity_201 = 2131296705;
            
            // aapt resource value: 0x7f0901c2
            public const int amenity_202 = 2131296706;
            
            // aapt resource value: 0x7f0901c3
            public const int amenity_203 = 2131296707;
            
            // aapt resource value: 0x7f0901c4
            public const int amenity_204 = 2131296708;
            
            // aapt resource value: 0x7f0901c5
            public const int amenity_205 = 2131296709;
            
            // aapt resource value: 0x7f0901c6
            public const int amenity_206 = 2131296710;
            
            // aapt resource value: 0x7f0901c7
            public const int amenity_207 = 2131296711;
            
            // aapt resource value: 0x7f0901c8
            public const int amenity_208 = 2131296712;
            
            // aapt resource value: 0x7f0901c9
            public const int amenity_209 = 2131296713;
            
            // aapt resource value: 0x7f090138
            public const int amenity_21 = 2131296568;
            
            // aapt resource value: 0x7f0901ca
            public const int amenity_210 = 2131296714;
            
            // aapt resource value: 0x7f0901cb
            public const int amenity_211 = 2131296715;
            
            // aapt resource value: 0x7f0901cc
            public const int amenity_212 = 2131296716;
            
            // aapt resource value: 0x7f0901cd
            public const int amenity_213 = 2131296717;
            
            // aapt resource value: 0x7f090139
            public const int amenity_22 = 2131296569;
            
            // aapt resource value: 0x7f09013a
            public const int amenity_23 = 2131296570;
            
            // aapt resource value: 0x7f09013b
            public const int amenity_24 = 2131296571;
            
            // aapt resource value: 0x7f09013c
            public const int amenity_25 = 2131296572;
            
            // aapt resource value: 0x7f09013d
            public const int amenity_27 = 2131296573;
            
            // aapt resource value: 0x7f09013e
            public const int amenity_29 = 2131296574;
            
            // aapt resource value: 0x7f090129
            public const int amenity_3 = 2131296553;
            
            // aapt resource value: 0x7f09013f
            public const int amenity_30 = 2131296575;
            
            // aapt resource value: 0x7f090140
            public const int amenity_31 = 2131296576;
            
            // aapt resource value: 0x7f090141
            public const int amenity_32 = 2131296577;
            
            // aapt resource value: 0x7f090142
            public const int amenity_34 = 2131296578;
            
            // aapt resource value: 0x7f090143
            public const int amenity_37 = 2131296579;
            
            // aapt resource value: 0x7f090144
            public const int amenity_38 = 2131296580;
            
            // aapt resource value: 0x7f090145
            public const int amenity_39 = 2131296581;
            
            // aapt resource value: 0x7f09012a
            public const int amenity_4 = 2131296554;
            
            // aapt resource value: 0x7f090146
            public const int amenity_40 = 2131296582;
            
            // aapt resource value: 0x7f090147
            public const int amenity_41 = 2131296583;
            
            // aapt resource value: 0x7f090148
            public const int amenity_42 = 2131296584;
            
            // aapt resource value: 0x7f090149
            public const int amenity_44 = 2131296585;
            
            // aapt resource value: 0x7f09014a
            public const int amenity_46 = 2131296586;
            
            // aapt resource value: 0x7f09014b
            public const int amenity_49 = 2131296587;
            
            // aapt resource value: 0x7f09012b
            public const int amenity_5 = 2131296555;
            
            // aapt resource value: 0x7f09014c
            public const int amenity_50 = 2131296588;
            
            // aapt resource value: 0x7f09014d
            public const int amenity_52 = 2131296589;
            
            // aapt resource value: 0x7f09014e
            public const int amenity_53 = 2131296590;
            
            // aapt resource value: 0x7f09014f
            public const int amenity_54 = 2131296591;
            
            // aapt resource value: 0x7f090150
            public const int amenity_55 = 2131296592;
            
            // aapt resource value: 0x7f090151
            public const int amenity_57 = 2131296593;
            
            // aapt resource value: 0x7f090152
            public const int amenity_58 = 2131296594;
            
            // aapt resource value: 0x7f090153
            public const int amenity_59 = 2131296595;
            
            // aapt resource value: 0x7f09012c
            public const int amenity_6 = 2131296556;
            
            // aapt resource value: 0x7f090154
            public const int amenity_60 = 2131296596;
            
            // aapt resource value: 0x7f090155
            public const int amenity_61 = 2131296597;
            
            // aapt resource value: 0x7f090156
            public const int amenity_63 = 2131296598;
            
            // aapt resource value: 0x7f090157
            public const int amenity_64 = 2131296599;
            
            // aapt resource value: 0x7f090158
            public const int amenity_65 = 2131296600;
            
            // aapt resource value: 0x7f090159
            public const int amenity_66 = 2131296601;
            
            // aapt resource value: 0x7f09015a
            public const int amenity_67 = 2131296602;
            
            // aapt resource value: 0x7f09015b
            public const int amenity_68 = 2131296603;
            
            // aapt resource value: 0x7f09012d
            public const int amenity_7 = 2131296557;
            
            // aapt resource value: 0x7f09015c
            public const int amenity_70 = 2131296604;
            
            // aapt resource value: 0x7f09015d
            public const int amenity_72 = 2131296605;
            
            // aapt resource value: 0x7f09015e
            public const int amenity_73 = 2131296606;
            
            // aapt resource value: 0x7f09015f
            public const int amenity_74 = 2131296607;
            
            // aapt resource value: 0x7f090160
            public const int amenity_75 = 2131296608;
            
            // aapt resource value: 0x7f090161
            public const int amenity_77 = 2131296609;
            
            // aapt resource value: 0x7f090162
            public const int amenity_78 = 2131296610;
            
            // aapt resource value: 0x7f09012e
            public const int amenity_8 = 2131296558;
            
            // aapt resource value: 0x7f090163
            public const int amenity_80 = 2131296611;
            
            // aapt resource value: 0x7f090164
            public const int amenity_82 = 2131296612;
            
            // aapt resource value: 0x7f090165
            public const int amenity_84 = 2131296613;
            
            // aapt resource value: 0x7f090166
            public const int amenity_85 = 2131296614;
            
            // aapt resource value: 0x7f090167
            public const int amenity_86 = 2131296615;
            
            // aapt resource value: 0x7f090168
            public const int amenity_87 = 2131296616;
            
            // aapt resource value: 0x7f090169
            public const int amenity_88 = 2131296617;
            
            // aapt resource value: 0x7f09016a
            public const int amenity_89 = 2131296618;
            
            // aapt resource value: 0x7f09012f
            public const int amenity_9 = 2131296559;
            
            // aapt resource value: 0x7f09016b
            public const int amenity_90 = 2131296619;
            
            // aapt resource value: 0x7f09016c
            public const int amenity_91 = 2131296620;
            
            // aapt resource value: 0x7f09016d
            public const int amenity_92 = 2131296621;
            
            // aapt resource value: 0x7f09016e
            public const int amenity_95 = 2131296622;
            
            // aapt resource value: 0x7f09016f
            public const int amenity_96 = 2131296623;
            
            // aapt resource value: 0x7f090170
            public const int amenity_98 = 2131296624;
            
            // aapt resource value: 0x7f090171
            public const int amenity_99 = 2131296625;
            
            // aapt resource value: 0x7f09002e
            public const int apply = 2131296302;
            
            // aapt resource value: 0x7f0900a4
            public const int available_coupons = 2131296420;
            
            // aapt resource value: 0x7f09003d
            public const int back = 2131296317;
            
            // aapt resource value: 0x7f090040
            public const int calendar = 2131296320;
            
            // aapt resource value: 0x7f090038
            public const int cancel = 2131296312;
            
            // aapt resource value: 0x7f0900a7
            public const int claim_coupons = 2131296423;
            
            // aapt resource value: 0x7f090030
            public const int clear = 2131296304;
            
            // aapt resource value: 0x7f090031
            public const int clearAll = 2131296305;
            
            // aapt resource value: 0x7f090033
            public const int contact = 2131296307;
            
            // aapt resource value: 0x7f0900b5
            public const int coupon_code_message = 2131296437;
            
            // aapt resource value: 0x7f0900b6
            public const int coupon_code_message_hint = 2131296438;
            
            // aapt resource value: 0x7f0900b7
            public const int coupon_days_message = 2131296439;
            
            // aapt resource value: 0x7f0900b8
            public const int coupon_days_message_hint = 2131296440;
            
            // aapt resource value: 0x7f09001b
            public const int coupons = 2131296283;
            
            // aapt resource value: 0x7f0900ba
            public const int coupons_first_message = 2131296442;
            
            // aapt resource value: 0x7f0900b9
            public const int coupons_success_message = 2131296441;
            
            // aapt resource value: 0x7f090029
            public const int createAccount = 2131296297;
            
            // aapt resource value: 0x7f0900b3
            public const int day_single = 2131296435;
            
            // aapt resource value: 0x7f0900b4
            public const int days = 2131296436;
            
            // aapt resource value: 0x7f090002
            public const int define_roundedimageview = 2131296258;
            
            // aapt resource value: 0x7f0900c3
            public const int delete_extra_photos_complete = 2131296451;
            
            // aapt resource value: 0x7f090032
            public const int description = 2131296306;
            
            // aapt resource value: 0x7f0900f9
            public const int details_book_now = 2131296505;
            
            // aapt resource value: 0x7f0900e8
            public const int details_browse_string_format = 2131296488;
            
            // aapt resource value: 0x7f0900fc
            public const int details_contact_directions = 2131296508;
            
            // aapt resource value: 0x7f0900f4
            public const int details_dates_title = 2131296500;
            
            // aapt resource value: 0x7f0900f5
            public const int details_dates_title_single = 2131296501;
            
            // aapt resource value: 0x7f0900fb
            public const int details_description_less = 2131296507;
            
            // aapt resource value: 0x7f0900fa
            public const int details_description_more = 2131296506;
            
            // aapt resource value: 0x7f0900fd
            public const int details_no_booking_url = 2131296509;
            
            // aapt resource value: 0x7f0900ff
            public const int details_no_email = 2131296511;
            
            // aapt resource value: 0x7f090101
            public const int details_no_location = 2131296513;
            
            // aapt resource value: 0x7f0900fe
            public const int details_no_phone = 2131296510;
            
            // aapt resource value: 0x7f090100
            public const int details_no_url = 2131296512;
            
            // aapt resource value: 0x7f0900f7
            public const int details_photos_extra = 2131296503;
            
            // aapt resource value: 0x7f0900f6
            public const int details_photos_format = 2131296502;
            
            // aapt resource value: 0x7f0900f8
            public const int details_price_format = 2131296504;
            
            // aapt resource value: 0x7f0900e9
            public const int details_ratings_reviews_format = 2131296489;
            
            // aapt resource value: 0x7f0900ea
            public const int details_ratings_reviews_format_single = 2131296490;
            
            // aapt resource value: 0x7f0900eb
            public const int details_ratings_reviews_none = 2131296491;
            
            // aapt resource value: 0x7f0900ec
            public const int details_ratings_write = 2131296492;
            
            // aapt resource value: 0x7f0900f1
            public const int details_uibuttons_call = 2131296497;
            
            // aapt resource value: 0x7f0900ee
            public const int details_uibuttons_directions = 2131296494;
            
            // aapt resource value: 0x7f0900f2
            public const int details_uibuttons_email = 2131296498;
            
            // aapt resource value: 0x7f0900ed
            public const int details_uibuttons_map = 2131296493;
            
            // aapt resource value: 0x7f0900ef
            public const int details_uibuttons_share = 2131296495;
            
            // aapt resource value: 0x7f0900f0
            public const int details_uibuttons_share_chooser_title = 2131296496;
            
            // aapt resource value: 0x7f0900f3
            public const int details_uibuttons_web = 2131296499;
            
            // aapt resource value: 0x7f0900cd
            public const int dialog_filter_activity_category = 2131296461;
            
            // aapt resource value: 0x7f0900ca
            public const int dialog_filter_area = 2131296458;
            
            // aapt resource value: 0x7f0900cb
            public const int dialog_filter_area_multiple = 2131296459;
            
            // aapt resource value: 0x7f0900cc
            public const int dialog_filter_category = 2131296460;
            
            // aapt resource value: 0x7f0900ce
            public const int dialog_filter_category_multiple = 2131296462;
            
            // aapt resource value: 0x7f0900d3
            public const int dialog_filter_distance_auto = 2131296467;
            
            // aapt resource value: 0x7f0900dc
            public const int dialog_filter_event_dates = 2131296476;
            
            // aapt resource value: 0x7f0900dd
            public const int dialog_filter_event_from = 2131296477;
            
            // aapt resource value: 0x7f0900de
            public const int dialog_filter_event_to = 2131296478;
            
            // aapt resource value: 0x7f0900d0
            public const int dialog_filter_kind = 2131296464;
            
            // aapt resource value: 0x7f0900c9
            public const int dialog_filter_nearme = 2131296457;
            
            // aapt resource value: 0x7f0900cf
            public const int dialog_filter_rating = 2131296463;
            
            // aapt resource value: 0x7f0900d4
            public const int dialog_filter_rating_choose = 2131296468;
            
            // aapt resource value: 0x7f0900c8
            public const int dialog_filter_search = 2131296456;
            
            // aapt resource value: 0x7f0900d1
            public const int dialog_filter_select_date = 2131296465;
            
            // aapt resource value: 0x7f0900d2
            public const int dialog_filter_selected = 2131296466;
            
            // aapt resource value: 0x7f0900d8
            public const int dialog_hotel_amea = 2131296472;
            
            // aapt resource value: 0x7f0900d7
            public const int dialog_hotel_amenities = 2131296471;
            
            // aapt resource value: 0x7f0900da
            public const int dialog_hotel_confroom = 2131296474;
            
            // aapt resource value: 0x7f0900d9
            public const int dialog_hotel_petfriendly = 2131296473;
            
            // aapt resource value: 0x7f0900d6
            public const int dialog_hotel_pricerange = 2131296470;
            
            // aapt resource value: 0x7f0900d5
            public const int dialog_hotel_roomprice = 2131296469;
            
            // aapt resource value: 0x7f0900db
            public const int dialog_hotel_wifi = 2131296475;
            
            // aapt resource value: 0x7f0900c4
            public const int dialog_map_type_title = 2131296452;
            
            // aapt resource value: 0x7f090091
            public const int dialog_no_connection_msg = 2131296401;
            
            // aapt resource value: 0x7f090090
            public const int dialog_no_connection_title = 2131296400;
            
            // aapt resource value: 0x7f090044
            public const int directions_dialog_message = 2131296324;
            
            // aapt resource value: 0x7f09002d
            public const int download = 2131296301;
            
            // aapt resource value: 0x7f0900c1
            public const int download_dialog_fail = 2131296449;
            
            // aapt resource value: 0x7f0900bf
            public const int download_dialog_message = 2131296447;
            
            // aapt resource value: 0x7f0900c0
            public const int download_dialog_success = 2131296448;
            
            // aapt resource value: 0x7f090093
            public const int download_maps_message_bottom = 2131296403;
            
            // aapt resource value: 0x7f090092
            public const int download_maps_message_top = 2131296402;
            
            // aapt resource value: 0x7f0900c2
            public const int download_photos_no_data = 2131296450;
            
            // aapt resource value: 0x7f090028
            public const int email = 2131296296;
            
            // aapt resource value: 0x7f090015
            public const int entertainment = 2131296277;
            
            // aapt resource value: 0x7f090051
            public const int error_blankField = 2131296337;
            
            // aapt resource value: 0x7f090054
            public const int error_calls_not_supported = 2131296340;
            
            // aapt resource value: 0x7f090058
            public const int error_content_up_to_date = 2131296344;
            
            // aapt resource value: 0x7f090056
            public const int error_directions_not_supported = 2131296342;
            
            // aapt resource value: 0x7f09005a
            public const int error_download_in_progress = 2131296346;
            
            // aapt resource value: 0x7f090052
            public const int error_emailField = 2131296338;
            
            // aapt resource value: 0x7f090055
            public const int error_email_not_supported = 2131296341;
            
            // aapt resource value: 0x7f090059
            public const int error_map_downloaded = 2131296345;
            
            // aapt resource value: 0x7f090057
            public const int error_must_log_in = 2131296343;
            
            // aapt resource value: 0x7f090050
            public const int error_nointernet = 2131296336;
            
            // aapt resource value: 0x7f09004f
            public const int error_nolocation = 2131296335;
            
            // aapt resource value: 0x7f09005b
            public const int error_social_auth_failed = 2131296347;
            
            // aapt resource value: 0x7f090053
            public const int error_something_wrong = 2131296339;
            
            // aapt resource value: 0x7f09004e
            public const int error_title = 2131296334;
            
            // aapt resource value: 0x7f09005c
            public const int error_will_be_available_soon = 2131296348;
            
            // aapt resource value: 0x7f090014
            public const int events = 2131296276;
            
            // aapt resource value: 0x7f09001c
            public const int favorites = 2131296284;
            
            // aapt resource value: 0x7f09001f
            public const int filters = 2131296287;
            
            // aapt resource value: 0x7f090024
            public const int firstname = 2131296292;
            
            // aapt resource value: 0x7f090012
            public const int foodfun = 2131296274;
            
            // aapt resource value: 0x7f09002a
            public const int forgotPass = 2131296298;
            
            // aapt resource value: 0x7f090042
            public const int forgot_password_btn = 2131296322;
            
            // aapt resource value: 0x7f0900a9
            public const int @get = 2131296425;
            
            // aapt resource value: 0x7f090099
            public const int gettoathens_arrival_time_format = 2131296409;
            
            // aapt resource value: 0x7f090098
            public const int gettoathens_departure_time_format = 2131296408;
            
            // aapt resource value: 0x7f090097
            public const int gettoathens_from_text = 2131296407;
            
            // aapt resource value: 0x7f09009a
            public const int gettoathens_stops_format = 2131296410;
            
            // aapt resource value: 0x7f090096
            public const int gettoathens_text = 2131296406;
            
            // aapt resource value: 0x7f090063
            public const int gps_messageTop = 2131296355;
            
            // aapt resource value: 0x7f09004d
            public const int hint_email = 2131296333;
            
            // aapt resource value: 0x7f090049
            public const int hint_firstname = 2131296329;
            
            // aapt resource value: 0x7f09004a
            public const int hint_lastname = 2131296330;
            
            // aapt resource value: 0x7f09004b
            public const int hint_password = 2131296331;
            
            // aapt resource value: 0x7f09004c
            public const int hint_password_rpt = 2131296332;
            
            // aapt resource value: 0x7f09000e
            public const int home = 2131296270;
            
            // aapt resource value: 0x7f090013
            public const int hotels = 2131296275;
            
            // aapt resource value: 0x7f090064
            public const int info_dialog_messageBottom = 2131296356;
            
            // aapt resource value: 0x7f09008f
            public const int invalid_location = 2131296399;
            
            // aapt resource value: 0x7f0900a5
            public const int item_coupons_use = 2131296421;
            
            // aapt resource value: 0x7f0900a6
            public const int item_coupons_used_text = 2131296422;
            
            // aapt resource value: 0x7f09007c
            public const int item_hotel_category_format = 2131296380;
            
            // aapt resource value: 0x7f09007f
            public const int item_hotel_distance_center_format = 2131296383;
            
            // aapt resource value: 0x7f09007e
            public const int item_hotel_distance_here_format = 2131296382;
            
            // aapt resource value: 0x7f09007d
            public const int item_hotel_price_format = 2131296381;
            
            // aapt resource value: 0x7f0900bb
            public const int item_myroutes_duration_format = 2131296443;
            
            // aapt resource value: 0x7f090095
            public const int item_tripday_day_format = 2131296405;
            
            // aapt resource value: 0x7f090089
            public const int item_trips_duration_format = 2131296393;
            
            // aapt resource value: 0x7f09008a
            public const int item_trips_from_to_format = 2131296394;
            
            // aapt resource value: 0x7f0900ab
            public const int last_sync_format = 2131296427;
            
            // aapt resource value: 0x7f0900ac
            public const int last_sync_today_format = 2131296428;
            
            // aapt resource value: 0x7f090025
            public const int lastname = 2131296293;
            
            // aapt resource value: 0x7f09000c
            public const int library_name = 2131296268;
            
            // aapt resource value: 0x7f090003
            public const int library_roundedimageview_author = 2131296259;
            
            // aapt resource value: 0x7f090004
            public const int library_roundedimageview_authorWebsite = 2131296260;
            
            // aapt resource value: 0x7f090005
            public const int library_roundedimageview_isOpenSource = 2131296261;
            
            // aapt resource value: 0x7f090006
            public const int library_roundedimageview_libraryDescription = 2131296262;
            
            // aapt resource value: 0x7f090007
            public const int library_roundedimageview_libraryName = 2131296263;
            
            // aapt resource value: 0x7f090008
            public const int library_roundedimageview_libraryVersion = 2131296264;
            
            // aapt resource value: 0x7f090009
            public const int library_roundedimageview_libraryWebsite = 2131296265;
            
            // aapt resource value: 0x7f09000a
            public const int library_roundedimageview_licenseId = 2131296266;
            
            // aapt resource value: 0x7f09000b
            public const int library_roundedimageview_repositoryLink = 2131296267;
            
            // aapt resource value: 0x7f090022
            public const int list = 2131296290;
            
            // aapt resource value: 0x7f0901cf
            public const int list_item_seedo_top = 2131296719;
            
            // aapt resource value: 0x7f0900c5
            public const int list_title_format = 2131296453;
            
            // aapt resource value: 0x7f0900c6
            public const int list_title_seedo_top = 2131296454;
            
            // aapt resource value: 0x7f090086
            public const int listview_filter_sort = 2131296390;
            
            // aapt resource value: 0x7f090088
            public const int listview_filter_sort_citycenter = 2131296392;
            
            // aapt resource value: 0x7f090087
            public const int listview_filter_sort_nearme = 2131296391;
            
            // aapt resource value: 0x7f090080
            public const int listview_no_results_text = 2131296384;
            
            // aapt resource value: 0x7f090081
            public const int listview_tab_bydate = 2131296385;
            
            // aapt resource value: 0x7f090083
            public const int listview_tab_bydistance = 2131296387;
            
            // aapt resource value: 0x7f090082
            public const int listview_tab_byname = 2131296386;
            
            // aapt resource value: 0x7f090084
            public const int listview_tab_byrating = 2131296388;
            
            // aapt resource value: 0x7f090085
            public const int listview_tab_favorites = 2131296389;
            
            // aapt resource value: 0x7f09000f
            public const int login = 2131296271;
            
            // aapt resource value: 0x7f090045
            public const int login_fail = 2131296325;
            
            // aapt resource value: 0x7f090020
            public const int logout = 2131296288;
            
            // aapt resource value: 0x7f09005d
            public const int mainActivity_experienceAthens = 2131296349;
            
            // aapt resource value: 0x7f09005e
            public const int mainActivity_startExploring = 2131296350;
            
            // aapt resource value: 0x7f090021
            public const int map = 2131296289;
            
            // aapt resource value: 0x7f090094
            public const int map_attribution = 2131296404;
            
            // aapt resource value: 0x7f09008c
            public const int map_infobox_details = 2131296396;
            
            // aapt resource value: 0x7f09008e
            public const int map_infobox_hide_nearby_points = 2131296398;
            
            // aapt resource value: 0x7f09008d
            public const int map_infobox_show_nearby_points = 2131296397;
            
            // aapt resource value: 0x7f0901ce
            public const int mark_all = 2131296718;
            
            // aapt resource value: 0x7f090023
            public const int menu = 2131296291;
            
            // aapt resource value: 0x7f090119
            public const int min_rating = 2131296537;
            
            // aapt resource value: 0x7f0900af
            public const int month_single = 2131296431;
            
            // aapt resource value: 0x7f0900b0
            public const int months = 2131296432;
            
            // aapt resource value: 0x7f0900bd
            public const int myroutes_stops_info_text = 2131296445;
            
            // aapt resource value: 0x7f0900be
            public const int myroutes_stops_info_text_last = 2131296446;
            
            // aapt resource value: 0x7f0900bc
            public const int myroutes_stops_text = 2131296444;
            
            // aapt resource value: 0x7f09002b
            public const int next = 2131296299;
            
            // aapt resource value: 0x7f090026
            public const int nickname = 2131296294;
            
            // aapt resource value: 0x7f090067
            public const int offlineContent_maps = 2131296359;
            
            // aapt resource value: 0x7f090065
            public const int offlineContent_messageTop = 2131296357;
            
            // aapt resource value: 0x7f090068
            public const int offlineContent_photos = 2131296360;
            
            // aapt resource value: 0x7f090066
            public const int offlineContent_selectContent = 2131296358;
            
            // aapt resource value: 0x7f090027
            public const int password = 2131296295;
            
            // aapt resource value: 0x7f090035
            public const int phone = 2131296309;
            
            // aapt resource value: 0x7f0900e5
            public const int rating_excellent = 2131296485;
            
            // aapt resource value: 0x7f0900e7
            public const int rating_exceptional = 2131296487;
            
            // aapt resource value: 0x7f0900e1
            public const int rating_fair = 2131296481;
            
            // aapt resource value: 0x7f0900df
            public const int rating_format = 2131296479;
            
            // aapt resource value: 0x7f0900e3
            public const int rating_good = 2131296483;
            
            // aapt resource value: 0x7f0900e0
            public const int rating_norating = 2131296480;
            
            // aapt resource value: 0x7f0900e2
            public const int rating_pleasant = 2131296482;
            
            // aapt resource value: 0x7f0900e4
            public const int rating_verygood = 2131296484;
            
            // aapt resource value: 0x7f0900e6
            public const int rating_wonderful = 2131296486;
            
            // aapt resource value: 0x7f09011a
            public const int recommended = 2131296538;
            
            // aapt resource value: 0x7f0900a8
            public const int release = 2131296424;
            
            // aapt resource value: 0x7f090105
            public const int review = 2131296517;
            
            // aapt resource value: 0x7f090104
            public const int reviews_cons = 2131296516;
            
            // aapt resource value: 0x7f090103
            public const int reviews_pros = 2131296515;
            
            // aapt resource value: 0x7f090108
            public const int reviews_request_fail = 2131296520;
            
            // aapt resource value: 0x7f090107
            public const int reviews_request_success = 2131296519;
            
            // aapt resource value: 0x7f090102
            public const int reviews_tap_star = 2131296514;
            
            // aapt resource value: 0x7f090106
            public const int reviews_title = 2131296518;
            
            // aapt resource value: 0x7f09001a
            public const int routes = 2131296282;
            
            // aapt resource value: 0x7f090011
            public const int seedo = 2131296273;
            
            // aapt resource value: 0x7f0900c7
            public const int seedo_popup_filters = 2131296455;
            
            // aapt resource value: 0x7f0900aa
            public const int select = 2131296426;
            
            // aapt resource value: 0x7f090043
            public const int select_dialog_ok = 2131296323;
            
            // aapt resource value: 0x7f090123
            public const int select_lang_message_de = 2131296547;
            
            // aapt resource value: 0x7f0902d3
            public const int select_lang_message_el = 2131296979;
            
            // aapt resource value: 0x7f090122
            public const int select_lang_message_en = 2131296546;
            
            // aapt resource value: 0x7f090124
            public const int select_lang_message_es = 2131296548;
            
            // aapt resource value: 0x7f090125
            public const int select_lang_message_fr = 2131296549;
            
            // aapt resource value: 0x7f090128
            public const int select_lang_message_gr = 2131296552;
            
            // aapt resource value: 0x7f090126
            public const int select_lang_message_ru = 2131296550;
            
            // aapt resource value: 0x7f090127
            public const int select_lang_message_zh = 2131296551;
            
            // aapt resource value: 0x7f09011c
            public const int select_lang_name_de = 2131296540;
            
            // aapt resource value: 0x7f090121
            public const int select_lang_name_el = 2131296545;
            
            // aapt resource value: 0x7f09011b
            public const int select_lang_name_en = 2131296539;
            
            // aapt resource value: 0x7f09011d
            public const int select_lang_name_es = 2131296541;
            
            // aapt resource value: 0x7f09011e
            public const int select_lang_name_fr = 2131296542;
            
            // aapt resource value: 0x7f09011f
            public const int select_lang_name_ru = 2131296543;
            
            // aapt resource value: 0x7f090120
            public const int select_lang_name_zh = 2131296544;
            
            // aapt resource value: 0x7f09001e
            public const int settings = 2131296286;
            
            // aapt resource value: 0x7f090071
            public const int settings_app_content = 2131296369;
            
            // aapt resource value: 0x7f090072
            public const int settings_app_content_complete = 2131296370;
            
            // aapt resource value: 0x7f090075
            public const int settings_data_connection = 2131296373;
            
            // aapt resource value: 0x7f090074
            public const int settings_gps = 2131296372;
            
            // aapt resource value: 0x7f09006b
            public const int settings_language = 2131296363;
            
            // aapt resource value: 0x7f090078
            public const int settings_languages_choose = 2131296376;
            
            // aapt resource value: 0x7f090079
            public const int settings_languages_download = 2131296377;
            
            // aapt resource value: 0x7f09006f
            public const int settings_maps = 2131296367;
            
            // aapt resource value: 0x7f09006c
            public const int settings_password = 2131296364;
            
            // aapt resource value: 0x7f090077
            public const int settings_password_new = 2131296375;
            
            // aapt resource value: 0x7f090076
            public const int settings_password_old = 2131296374;
            
            // aapt resource value: 0x7f090073
            public const int settings_personal_data = 2131296371;
            
            // aapt resource value: 0x7f090070
            public const int settings_photos = 2131296368;
            
            // aapt resource value: 0x7f09006e
            public const int settings_profile = 2131296366;
            
            // aapt resource value: 0x7f0901d0
            public const int settings_profile_error = 2131296720;
            
            // aapt resource value: 0x7f09007b
            public const int settings_profile_fail = 2131296379;
            
            // aapt resource value: 0x7f09007a
            public const int settings_profile_success = 2131296378;
            
            // aapt resource value: 0x7f09006d
            public const int settings_reset_password = 2131296365;
            
            // aapt resource value: 0x7f090016
            public const int shopping = 2131296278;
            
            // aapt resource value: 0x7f09003c
            public const int show_less = 2131296316;
            
            // aapt resource value: 0x7f09003b
            public const int show_more = 2131296315;
            
            // aapt resource value: 0x7f090010
            public const int signup = 2131296272;
            
            // aapt resource value: 0x7f090047
            public const int signup_error_password_not_match = 2131296327;
            
            // aapt resource value: 0x7f090048
            public const int signup_fail = 2131296328;
            
            // aapt resource value: 0x7f090062
            public const int signup_female = 2131296354;
            
            // aapt resource value: 0x7f090060
            public const int signup_haveAccount = 2131296352;
            
            // aapt resource value: 0x7f090061
            public const int signup_male = 2131296353;
            
            // aapt resource value: 0x7f090046
            public const int signup_password_rpt = 2131296326;
            
            // aapt resource value: 0x7f09005f
            public const int signup_socialAccount = 2131296351;
            
            // aapt resource value: 0x7f09002c
            public const int skip = 2131296300;
            
            // aapt resource value: 0x7f090109
            public const int splash_first_tab_text = 2131296521;
            
            // aapt resource value: 0x7f09010a
            public const int splash_second_tab_text = 2131296522;
            
            // aapt resource value: 0x7f09010b
            public const int splash_third_tab_text = 2131296523;
            
            // aapt resource value: 0x7f09003a
            public const int start = 2131296314;
            
            // aapt resource value: 0x7f090039
            public const int submit = 2131296313;
            
            // aapt resource value: 0x7f090018
            public const int sync_app_data = 2131296280;
            
            // aapt resource value: 0x7f09001d
            public const int sync_user_data = 2131296285;
            
            // aapt resource value: 0x7f090037
            public const int title = 2131296311;
            
            // aapt resource value: 0x7f09009b
            public const int tripday_details_browser_format = 2131296411;
            
            // aapt resource value: 0x7f09009c
            public const int tripday_duration_hours = 2131296412;
            
            // aapt resource value: 0x7f09009d
            public const int tripday_duration_mins = 2131296413;
            
            // aapt resource value: 0x7f0900a3
            public const int tripday_mode_distance_km = 2131296419;
            
            // aapt resource value: 0x7f0900a2
            public const int tripday_mode_distance_m = 2131296418;
            
            // aapt resource value: 0x7f0900a1
            public const int tripday_mode_duration_hour_single = 2131296417;
            
            // aapt resource value: 0x7f09009f
            public const int tripday_mode_duration_hours = 2131296415;
            
            // aapt resource value: 0x7f0900a0
            public const int tripday_mode_duration_min_single = 2131296416;
            
            // aapt resource value: 0x7f09009e
            public const int tripday_mode_duration_mins = 2131296414;
            
            // aapt resource value: 0x7f090019
            public const int trips = 2131296281;
            
            // aapt resource value: 0x7f09008b
            public const int tripsday_note = 2131296395;
            
            // aapt resource value: 0x7f090069
            public const int updatedContent_messageTop = 2131296361;
            
            // aapt resource value: 0x7f09006a
            public const int updatedContent_user_messageTop = 2131296362;
            
            // aapt resource value: 0x7f090036
            public const int url = 2131296310;
            
            // aapt resource value: 0x7f090017
            public const int useful = 2131296279;
            
            // aapt resource value: 0x7f09010e
            public const int weather_humidity_format = 2131296526;
            
            // aapt resource value: 0x7f09010d
            public const int weather_temperature_format = 2131296525;
            
            // aapt resource value: 0x7f09010c
            public const int weather_temperature_min_max_format = 2131296524;
            
            // aapt resource value: 0x7f090118
            public const int weather_update = 2131296536;
            
            // aapt resource value: 0x7f090112
            public const int weather_wind_east = 2131296530;
            
            // aapt resource value: 0x7f09010f
            public const int weather_wind_format = 2131296527;
            
            // aapt resource value: 0x7f090110
            public const int weather_wind_north = 2131296528;
            
            // aapt resource value: 0x7f090111
            public const int weather_wind_northeast = 2131296529;
            
            // aapt resource value: 0x7f090117
            public const int weather_wind_northwest = 2131296535;
            
            // aapt resource value: 0x7f090114
            public const int weather_wind_south = 2131296532;
            
            // aapt resource value: 0x7f090113
            public const int weather_wind_southeast = 2131296531;
            
            // aapt resource value: 0x7f090115
            public const int weather_wind_southwest = 2131296533;
            
            // aapt resource value: 0x7f090116
            public const int weather_wind_west = 2131296534;
            
            // aapt resource value: 0x7f0900ad
            public const int week_single = 2131296429;
            
            // aapt resource value: 0x7f0900ae
            public const int weeks = 2131296430;
            
            // aapt resource value: 0x7f09002f
            public const int working = 2131296303;
            
            // aapt resource value: 0x7f0900b1
            public const int year_single = 2131296433;
            
            // aapt resource value: 0x7f0900b2
            public const int years = 2131296434;
            
            // aapt resource value: 0x7f09003e
            public const int yes = 2131296318;
            
            static String() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
        
        public class Style {
            
            // aapt resource value: 0x7f0b0004
            public const int AlertDialogCustom = 2131427332;
            
            // aapt resource value: 0x7f0b0005
            public const int AlertDialogCustom_Style = 2131427333;
            
            // aapt resource value: 0x7f0b0000
            public const int ApplicationTheme = 2131427328;
            
            // aapt resource value: 0x7f0b0002
            public const int ButtonStyle = 2131427330;
            
            // aapt resource value: 0x7f0b0007
            public const int MainMenuText = 2131427335;
            
            // aapt resource value: 0x7f0b0006
            public const int MyApp_DialogButton = 2131427334;
            
            // aapt resource value: 0x7f0b000d
            public const int NavDrawerItemContainer = 2131427341;
            
            // aapt resource value: 0x7f0b000e
            public const int NavDrawerItemImageStyle = 2131427342;
            
            // aapt resource value: 0x7f0b000f
            public const int NavDrawerItemText = 2131427343;
            
            // aapt resource value: 0x7f0b0003
            public const int NoTitleDialog = 2131427331;
            
            // aapt resource value: 0x7f0b0028
            public const int ReviewHints = 2131427368;
            
            // aapt resource value: 0x7f0b0029
            public const int SignupHints = 2131427369;
            
            // aapt resource value: 0x7f0b0001
            public const int TextViewStyle = 2131427329;
            
            // aapt resource value: 0x7f0b0026
            public const int detailsAmenitiesImg = 2131427366;
            
            // aapt resource value: 0x7f0b0025
            public const int detailsAmenitiesText = 2131427365;
            
            // aapt resource value: 0x7f0b0020
            public const int detailsContactImage = 2131427360;
            
            // aapt resource value: 0x7f0b0021
            public const int detailsContactText = 2131427361;
            
            // aapt resource value: 0x7f0b001c
            public const int detailsImage = 2131427356;
            
            // aapt resource value: 0x7f0b001d
            public const int detailsImageText = 2131427357;
            
            // aapt resource value: 0x7f0b001f
            public const int detailsText = 2131427359;
            
            // aapt resource value: 0x7f0b0022
            public const int detailsTitleText = 2131427362;
            
            // aapt resource value: 0x7f0b0023
            public const int detailsUiButtonsBtn = 2131427363;
            
            // aapt resource value: 0x7f0b0024
            public const int detailsUiButtonsTxt = 2131427364;
            
            // aapt resource value: 0x7f0b001e
            public const int details_title = 2131427358;
            
            // aapt resource value: 0x7f0b0019
            public const int dialogHotelsFilterText = 2131427353;
            
            // aapt resource value: 0x7f0b001a
            public const int dialog_filter_hotel_amenities_img = 2131427354;
            
            // aapt resource value: 0x7f0b001b
            public const int dialog_filter_hotel_amenities_text = 2131427355;
            
            // aapt resource value: 0x7f0b0016
            public const int filter_titles = 2131427350;
            
            // aapt resource value: 0x7f0b0017
            public const int filtersDistanceBtn = 2131427351;
            
            // aapt resource value: 0x7f0b0018
            public const int filtersDistanceLine = 2131427352;
            
            // aapt resource value: 0x7f0b002a
            public const int filters_rating_img = 2131427370;
            
            // aapt resource value: 0x7f0b0027
            public const int listItemReview = 2131427367;
            
            // aapt resource value: 0x7f0b0015
            public const int listItemSmallText = 2131427349;
            
            // aapt resource value: 0x7f0b000c
            public const int list_tabs_img = 2131427340;
            
            // aapt resource value: 0x7f0b000b
            public const int list_tabs_text = 2131427339;
            
            // aapt resource value: 0x7f0b0009
            public const int listview_filter_desc_text = 2131427337;
            
            // aapt resource value: 0x7f0b000a
            public const int listview_no_results_text = 2131427338;
            
            // aapt resource value: 0x7f0b0008
            public const int main_menu_img = 2131427336;
            
            // aapt resource value: 0x7f0b0011
            public const int settingsCloseBtn = 2131427345;
            
            // aapt resource value: 0x7f0b0010
            public const int settingsItemContainer = 2131427344;
            
            // aapt resource value: 0x7f0b0012
            public const int settingsItemImage = 2131427346;
            
            // aapt resource value: 0x7f0b0014
            public const int settingsItemRightImageContainer = 2131427348;
            
            // aapt resource value: 0x7f0b0013
            public const int settingsItemText = 2131427347;
            
            static Style() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        public class Styleable {
            
            // aapt resource value: { 0x7f010010,0x7f010011 }
            public static int[] BoundedView = new int[] {
                    2130771984,
                    2130771985};
            
            // aapt resource value: 1
            public const int BoundedView_bounded_height = 1;
            
            // aapt resource value: 0
            public const int BoundedView_bounded_width = 0;
            
            // aapt resource value: { 0x010100c4,0x7f010000,0x7f010001,0x7f010002,0x7f010003 }
            public static int[] RecyclerView = new int[] {
                    16842948,
                    2130771968,
                    2130771969,
                    2130771970,
                    2130771971};
            
            // aapt resource value: 0
            public const int RecyclerView_android_orientation = 0;
            
            // aapt resource value: 1
            public const int RecyclerView_layoutManager = 1;
            
            // aapt resource value: 3
            public const int RecyclerView_reverseLayout = 3;
            
            // aapt resource value: 2
            public const int RecyclerView_spanCount = 2;
            
            // aapt resource value: 4
            public const int RecyclerView_stackFromEnd = 4;
            
            // aapt resource value: { 0x0101011d,0x7f010004,0x7f010005,0x7f010006,0x7f010007,0x7f010008,0x7f010009,0x7f01000a,0x7f01000b,0x7f01000c,0x7f01000d,0x7f01000e,0x7f01000f }
            public static int[] RoundedImageView = new int[] {
                    16843037,
                    2130771972,
                    2130771973,
                    2130771974,
                    2130771975,
                    2130771976,
                    2130771977,
                    2130771978,
                    2130771979,
                    2130771980,
                    2130771981,
                    2130771982,
                    2130771983};
            
            // aapt resource value: 0
            public const int RoundedImageView_android_scaleType = 0;
            
            // aapt resource value: 7
            public const int RoundedImageView_riv_border_color = 7;
            
            // aapt resource value: 6
            public const int RoundedImageView_riv_border_width = 6;
            
            // aapt resource value: 1
            public const int RoundedImageView_riv_corner_radius = 1;
            
            // aapt resource value: 4
            public const int RoundedImageView_riv_corner_radius_bottom_left = 4;
            
            // aapt resource value: 5
            public const int RoundedImageView_riv_corner_radius_bottom_right = 5;
            
            // aapt resource value: 2
            public const int RoundedImageView_riv_corner_radius_top_left = 2;
            
            // aapt resource value: 3
            public const int RoundedImageView_riv_corner_radius_top_right = 3;
            
            // aapt resource value: 8
            public const int RoundedImageView_riv_mutate_background = 8;
            
            // aapt resource value: 9
            public const int RoundedImageView_riv_oval = 9;
            
            // aapt resource value: 10
            public const int RoundedImageView_riv_tile_mode = 10;
            
            // aapt resource value: 11
            public const int RoundedImageView_riv_tile_mode_x = 11;
            
            // aapt resource value: 12
            public const int RoundedImageView_riv_tile_mode_y = 12;
            
            static Styleable() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Styleable() {
            }
        }
    }
}
#pragma warning restore 1591
