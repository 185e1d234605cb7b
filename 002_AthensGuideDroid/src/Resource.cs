#pragma warning disable 1591

namespace AthensGuide.Droid
{
	public partial class Resource
	{

		public partial class Drawable
		{
			/// <summary>
			/// QrCode is listed first but holds 2130837619, one past weather_windy's 2130837618,
			/// the last value of the run that starts at app_ic_rating_black. Because Drawable is
			/// declared partial, other declarations of Resource.Drawable may add constants. Such a
			/// constant needs a value distinct from this run, because a caller holding an int
			/// cannot tell two equal identifiers apart.
			/// </summary>
			public const int QrCode = 2130837619;

			/// <summary>
			/// This opens the run at 2130837504. From here to weather_windy the value rises by one
			/// per entry in written order, so an entry's position gives its value. Worked example:
			/// AttractionIcon is the ninth entry of the run, so its value is 2130837504 + 8 =
			/// 2130837512.
			/// </summary>
			public const int app_ic_rating_black = 2130837504;

			/// <summary>
			/// app_ic_selected and app_ic_unselected are adjacent, 2130837506 and 2130837507. Their
			/// names sort next to each other, which is why the values are consecutive. Nothing in
			/// the type links the two, so code has to choose each one by name.
			/// </summary>
			public const int app_ic_rating_gray = 2130837505;

			public const int app_ic_selected = 2130837506;

			public const int app_ic_unselected = 2130837507;

			/// <summary>
			/// These are four separate images: arrow_down, arrow_down_gray, arrow_up and
			/// arrow_up_gray. Further down, ic_arrow_down, ic_arrow_up and up_arrow are three more
			/// distinct constants with other values. Swapping one arrow name for a similar-looking
			/// one shows a different image, not an error.
			/// </summary>
			public const int arrow_down = 2130837508;

			public const int arrow_down_gray = 2130837509;

			public const int arrow_up = 2130837510;

			public const int arrow_up_gray = 2130837511;

			/// <summary>
			/// Capitalised names are mixed in among lowercase ones because the list is ordered by
			/// name without regard to letter case. That is why AttractionIcon follows arrow_up_gray
			/// and CastlesIcon follows car. The case of a name has no effect on its value.
			/// </summary>
			public const int AttractionIcon = 2130837512;

			public const int btn_gray = 2130837513;

			public const int btn_ornament = 2130837514;

			public const int bubble_checked = 2130837515;

			public const int bubble_unchecked = 2130837516;

			/// <summary>
			/// The four calendar_* images take 2130837517 to 2130837520 in name order.
			/// calendar_event_dot and calendar_event_dot_selected are a pair one apart, with the
			/// plain form first.
			/// </summary>
			public const int calendar_current_day_round_bg = 2130837517;

			public const int calendar_event_dot = 2130837518;

			public const int calendar_event_dot_selected = 2130837519;

			public const int calendar_round_bg = 2130837520;

			public const int car = 2130837521;

			public const int CastlesIcon = 2130837522;

			/// <summary>
			/// cat_condition_icon_star_empty (2130837523) and cat_condition_icon_star_fill
			/// (2130837524) form a two-state pair. They are separate from star_no, star_yes and the
			/// stars_* images below.
			/// </summary>
			public const int cat_condition_icon_star_empty = 2130837523;

			public const int cat_condition_icon_star_fill = 2130837524;

			public const int cb_select_tick = 2130837525;

			/// <summary>
			/// checkbox_empty and checkbox_filled are 2130837526 and 2130837527. The chekcbox_*
			/// entries a few lines down, and icon_checkbox_empty_wide and icon_checkbox_filled_wide
			/// later, are different constants with their own values. Code must name the exact
			/// identifier it means.
			/// </summary>
			public const int checkbox_empty = 2130837526;

			public const int checkbox_filled = 2130837527;

			public const int checked_cycle = 2130837528;

			/// <summary>
			/// checked_selector is 2130837529, while its counterpart unchecked_selector sits near
			/// the end at 2130837605. Name ordering can place paired images far apart, so their
			/// values need not be close.
			/// </summary>
			public const int checked_selector = 2130837529;

			/// <summary>
			/// These four entries are named exactly chekcbox_no_b, chekcbox_no_l, chekcbox_yes_b
			/// and chekcbox_yes_l, and take 2130837530 to 2130837533. Any reference must use these
			/// spellings exactly, or the build fails.
			/// </summary>
			public const int chekcbox_no_b = 2130837530;

			public const int chekcbox_no_l = 2130837531;

			public const int chekcbox_yes_b = 2130837532;

			public const int chekcbox_yes_l = 2130837533;

			public const int circle_checkbox = 2130837534;

			/// <summary>
			/// The four circle_indicator_* images, dark and light, each with normal and selected,
			/// take 2130837535 to 2130837538. Every dark pair precedes the light pair because
			/// "circle_indicator_d" sorts before "circle_indicator_n".
			/// </summary>
			public const int circle_indicator_dark_normal = 2130837535;

			public const int circle_indicator_dark_selected = 2130837536;

			public const int circle_indicator_normal = 2130837537;

			public const int circle_indicator_selected = 2130837538;

			/// <summary>
			/// DefaultDetailsBackground is 2130837539. Its capital D does not move it ahead of the
			/// lowercase c entries, because ordering ignores case.
			/// </summary>
			public const int DefaultDetailsBackground = 2130837539;

			public const int error = 2130837540;

			public const int filters_background = 2130837541;

			public const int filters_selected_background = 2130837542;

			/// <summary>
			/// general_image and general_image_rounded are adjacent (2130837543, 2130837544).
			/// image_not_available and no_image further down are separate constants with their own
			/// values.
			/// </summary>
			public const int general_image = 2130837543;

			public const int general_image_rounded = 2130837544;

			public const int HistoricalIcon = 2130837545;

			public const int ic_amenity_unknown = 2130837546;

			public const int ic_arrow_down = 2130837547;

			public const int ic_arrow_up = 2130837548;

			/// <summary>
			/// ic_map_my_location is 2130837549, and the seven ic_map_pin_* images that follow run
			/// 2130837550 to 2130837556 in name order: event, food_fun, hotel, route, seedo,
			/// shopping, useful.
			/// </summary>
			public const int ic_map_my_location = 2130837549;

			public const int ic_map_pin_event = 2130837550;

			public const int ic_map_pin_food_fun = 2130837551;

			public const int ic_map_pin_hotel = 2130837552;

			public const int ic_map_pin_route = 2130837553;

			public const int ic_map_pin_seedo = 2130837554;

			public const int ic_map_pin_shopping = 2130837555;

			public const int ic_map_pin_useful = 2130837556;

			/// <summary>
			/// ic_route_driving (2130837557) and ic_route_walking (2130837558) are separate from
			/// the plain car and walking images, which hold 2130837521 and 2130837607.
			/// </summary>
			public const int ic_route_driving = 2130837557;

			public const int ic_route_walking = 2130837558;

			public const int icon_checkbox_empty_wide = 2130837559;

			public const int icon_checkbox_filled_wide = 2130837560;

			/// <summary>
			/// Each icon_favorites_see_* base name is followed directly by its _selected variant,
			/// so in the current values a selected image is its base plus one. For example,
			/// icon_favorites_see_city is 2130837561 and icon_favorites_see_city_selected is
			/// 2130837562. That relation comes only from name ordering, so code that computes one
			/// value from the other depends on no new entry sorting between them.
			/// </summary>
			public const int icon_favorites_see_city = 2130837561;

			public const int icon_favorites_see_city_selected = 2130837562;

			public const int icon_favorites_see_island = 2130837563;

			public const int icon_favorites_see_island_selected = 2130837564;

			public const int icon_favorites_see_monument = 2130837565;

			public const int icon_favorites_see_monument_selected = 2130837566;

			public const int icon_favorites_see_museum = 2130837567;

			public const int icon_favorites_see_museum_selected = 2130837568;

			public const int icon_favorites_see_shopping = 2130837569;

			public const int icon_favorites_see_shopping_selected = 2130837570;

			public const int icon_favorites_see_venue = 2130837571;

			public const int icon_favorites_see_venue_selected = 2130837572;

			public const int image_not_available = 2130837573;

			/// <summary>
			/// ImageFavouriteChecked (2130837574) comes before ImageFavouriteUnchecked (2130837575)
			/// only because "c" sorts before "u". A two-state toggle must name each constant rather
			/// than add or subtract one.
			/// </summary>
			public const int ImageFavouriteChecked = 2130837574;

			public const int ImageFavouriteUnchecked = 2130837575;

			public const int language_active_indicator = 2130837576;

			/// <summary>
			/// location_turn_off is 2130837577 and location_turn_on is 2130837578. The off image
			/// has the lower value because "off" sorts before "on".
			/// </summary>
			public const int location_turn_off = 2130837577;

			public const int location_turn_on = 2130837578;

			/// <summary>
			/// Here MemorialIcon (2130837579), min_arrow (2130837580), MonumentsIcon (2130837581)
			/// and MuseumIcon (2130837582) interleave mixed-case names in one case-insensitive
			/// sequence.
			/// </summary>
			public const int MemorialIcon = 2130837579;

			public const int min_arrow = 2130837580;

			public const int MonumentsIcon = 2130837581;

			public const int MuseumIcon = 2130837582;

			public const int no_image = 2130837583;

			public const int notext = 2130837584;

			/// <summary>
			/// photo_card (2130837585) and photo_card_portrait (2130837586) are two distinct
			/// images. A name that extends another sorts right after it.
			/// </summary>
			public const int photo_card = 2130837585;

			public const int photo_card_portrait = 2130837586;

			public const int plus_cycle = 2130837587;

			/// <summary>
			/// round_check_button_green and round_check_button_white take 2130837588 and
			/// 2130837589. The routes_ischecked and routes_isunchecked pair follows at 2130837590
			/// and 2130837591.
			/// </summary>
			public const int round_check_button_green = 2130837588;

			public const int round_check_button_white = 2130837589;

			public const int routes_ischecked = 2130837590;

			public const int routes_isunchecked = 2130837591;

			public const int splash_gradient = 2130837592;

			/// <summary>
			/// star_no (2130837593) and star_yes (2130837594) are single images, separate from the
			/// numbered stars_* series that follows.
			/// </summary>
			public const int star_no = 2130837593;

			public const int star_yes = 2130837594;

			/// <summary>
			/// The stars_* series alternates between normal and disabled images. stars_n equals
			/// 2130837595 + 2 × (n − 1), and stars_n_disabled is that value plus one. Worked
			/// example for n = 3: 2130837595 + 4 = 2130837599 for stars_3, and 2130837600 for
			/// stars_3_disabled. The formula holds only while no other name sorts inside the
			/// series.
			/// </summary>
			public const int stars_1 = 2130837595;

			public const int stars_1_disabled = 2130837596;

			public const int stars_2 = 2130837597;

			public const int stars_2_disabled = 2130837598;

			public const int stars_3 = 2130837599;

			public const int stars_3_disabled = 2130837600;

			public const int stars_4 = 2130837601;

			public const int stars_4_disabled = 2130837602;

			public const int stars_5 = 2130837603;

			/// <summary>
			/// stars_5_disabled, at 2130837604, ends the stars series. unchecked_selector follows
			/// at 2130837605.
			/// </summary>
			public const int stars_5_disabled = 2130837604;

			public const int unchecked_selector = 2130837605;

			/// <summary>
			/// up_arrow (2130837606) is another arrow image, distinct from arrow_up at 2130837510
			/// and ic_arrow_up at 2130837548.
			/// </summary>
			public const int up_arrow = 2130837606;

			public const int walking = 2130837607;

			/// <summary>
			/// The eleven weather_* images run from 2130837608 (weather_cloud_big) to 2130837618
			/// (weather_windy), ordered by name rather than by any weather property. So
			/// weather_rain_heavy falls between weather_rain and weather_rain_shower.
			/// </summary>
			public const int weather_cloud_big = 2130837608;

			public const int weather_cloud_small = 2130837609;

			public const int weather_fog = 2130837610;

			public const int weather_rain = 2130837611;

			public const int weather_rain_heavy = 2130837612;

			public const int weather_rain_shower = 2130837613;

			public const int weather_rain_snow = 2130837614;

			public const int weather_storm = 2130837615;

			public const int weather_sun = 2130837616;

			public const int weather_thunder = 2130837617;

			/// <summary>
			/// weather_windy closes the consecutive run at 2130837618. QrCode at the top of the
			/// class holds the next value, 2130837619.
			/// </summary>
			public const int weather_windy = 2130837618;


			/// <summary>
			/// Runs at most once, before the first use of Drawable that requires type
			/// initialization. Reading one of the const fields is not such a use, because the
			/// compiler substitutes the literal value. So code that only reads these constants does
			/// not run this constructor.
			/// </summary>
			static Drawable()
			{
				// ResourceIdManager.UpdateIdValues is a static, argument-free call into the
				// Android runtime. Whatever it updates, it cannot change the const fields above,
				// because their values are fixed into compiled code.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			/// <summary>
			/// Private and empty: only code inside Drawable can call it, and declaring it stops C#
			/// from supplying a public default constructor. This keeps Drawable a holder of
			/// constants that is never instantiated.
			/// </summary>
			private Drawable()
			{
			}
		}

		/// <summary>
		/// Unlike Drawable, Id is not marked partial, so every member of Resource.Id has to be
		/// declared in this body. Its constants form two blocks, each listed by name without regard
		/// to case. The first block, ActionBar through viewLanguage, spans 2131231283 to
		/// 2131231817. The second block, actionbar_arrow through zoom_out, holds lower values that
		/// do not follow listing order.
		/// </summary>
		public class Id
		{
			/// <summary>
			/// The first block starts here at 2131231283 and rises by one per entry in written
			/// order, down to viewLanguage at 2131231817. Within this block, an entry's place in
			/// the list therefore fixes its value. For example, ExpandableItem1 through
			/// ExpandableItem7 are 2131231464 through 2131231470.
			/// </summary>
			public const int ActionBar = 2131231283;

			public const int ActionBarActions = 2131231284;

			/// <summary>
			/// actionbarback, actionbarTitle and actionbarView here are distinct from
			/// actionbar_arrow, actionbar_title and the other actionbar_* constants in the second
			/// block. A view found with one will not be found with the other.
			/// </summary>
			public const int actionbarback = 2131231285;

			public const int actionbarTitle = 2131231286;

			public const int actionbarView = 2131231287;

			public const int activity_filters = 2131231288;

			public const int amenities_container = 2131231289;

			public const int amenities_layout = 2131231290;

			public const int amenity_icon = 2131231291;

			public const int amenity_text = 2131231292;

			/// <summary>
			/// anotherBalloonInfo (2131231293) and, much further down, minorBalloonInfo
			/// (2131231616) are unrelated identifiers despite the similar naming.
			/// </summary>
			public const int anotherBalloonInfo = 2131231293;

			public const int appContent = 2131231294;

			public const int apply_filters = 2131231295;

			/// <summary>
			/// Area, area_text_layout, areaHeader, areaLayout, areas, areas_header and areaTextView
			/// are seven separate identifiers with consecutive values, 2131231296 to 2131231302. A
			/// lookup with one does not match a view tagged with another.
			/// </summary>
			public const int Area = 2131231296;

			public const int area_text_layout = 2131231297;

			public const int areaHeader = 2131231298;

			public const int areaLayout = 2131231299;

			public const int areas = 2131231300;

			public const int areas_header = 2131231301;

			public const int areaTextView = 2131231302;

			/// <summary>
			/// The eight Attraction_Activity_* entries take 2131231303 to 2131231310. Container
			/// comes right after Area because a name that extends another sorts after it.
			/// </summary>
			public const int Attraction_Activity_Area = 2131231303;

			public const int Attraction_Activity_AreaContainer = 2131231304;

			public const int Attraction_Activity_Category = 2131231305;

			public const int Attraction_Activity_Distance = 2131231306;

			public const int Attraction_Activity_IsFavorite = 2131231307;

			public const int Attraction_Activity_Photo = 2131231308;

			public const int Attraction_Activity_RecommendedIndicator = 2131231309;

			public const int Attraction_Activity_Title = 2131231310;

			public const int backgroundlayout = 2131231311;

			public const int barcode = 2131231312;

			public const int body_click = 2131231313;

			public const int bookcontainer = 2131231314;

			public const int bookingImage = 2131231315;

			public const int bottom_menu = 2131231316;

			public const int bottom_menu_buttons = 2131231317;

			public const int bottom_menu_coupons = 2131231318;

			/// <summary>
			/// The six btn_useful_info_filters_* identifiers run from apply (2131231319) to clear
			/// (2131231324). In each of the area and category pairs, the _selected form follows its
			/// base name.
			/// </summary>
			public const int btn_useful_info_filters_apply = 2131231319;

			public const int btn_useful_info_filters_area = 2131231320;

			public const int btn_useful_info_filters_area_selected = 2131231321;

			public const int btn_useful_info_filters_category = 2131231322;

			public const int btn_useful_info_filters_category_selected = 2131231323;

			public const int btn_useful_info_filters_clear = 2131231324;

			/// <summary>
			/// btn_user_write_review_cancel and btn_user_write_review_submit are different
			/// identifiers from write_review_cancel (2131230898) and write_review_submit
			/// (2131230899) in the second block. Each must match the view it was assigned to.
			/// </summary>
			public const int btn_user_write_review_cancel = 2131231325;

			public const int btn_user_write_review_submit = 2131231326;

			public const int btnLeftLogout = 2131231327;

			public const int btnLeftSettings = 2131231328;

			public const int btnSearchOff = 2131231329;

			public const int btnUseCoupon = 2131231330;

			public const int button = 2131231331;

			public const int button_container_coupons = 2131231332;

			public const int button_container_hotels = 2131231333;

			public const int button_container_routes = 2131231334;

			/// <summary>
			/// The button_* family, from button_entertainment (2131231335) to button_useful_info
			/// (2131231343), sits between button_container_routes and buttonDetailsBookNow in this
			/// block's ordering.
			/// </summary>
			public const int button_entertainment = 2131231335;

			public const int button_food = 2131231336;

			public const int button_login_reg = 2131231337;

			public const int button_logout = 2131231338;

			public const int button_see_do = 2131231339;

			public const int button_shopping = 2131231340;

			public const int button_trips = 2131231341;

			public const int button_update_weather = 2131231342;

			public const int button_useful_info = 2131231343;

			public const int buttonDetailsBookNow = 2131231344;

			public const int buttonExtraPhotosRefresh = 2131231345;

			public const int buttons_wrapper = 2131231346;

			public const int c_name = 2131231347;

			public const int card = 2131231348;

			public const int cat_arrow = 2131231349;

			public const int cat_name = 2131231350;

			public const int categories = 2131231351;

			public const int categories_header = 2131231352;

			public const int categories_selected = 2131231353;

			public const int category_filters_separator = 2131231354;

			public const int categoryName = 2131231355;

			public const int change_language = 2131231356;

			public const int change_password = 2131231357;

			public const int child_checkbox = 2131231358;

			public const int child_item = 2131231359;

			public const int chosen_route_title = 2131231360;

			public const int claim_button = 2131231361;

			public const int clear_filters = 2131231362;

			public const int clear_filters_click = 2131231363;

			public const int containerCoupons = 2131231364;

			public const int count = 2131231365;

			/// <summary>
			/// The coupon-related names in this block, such as coupon_title, couponcomptitle,
			/// couponDescrText, couponIndicator, coupons_list_view and couponstate, are distinct
			/// from the coupon_* and coupons_* identifiers in the second block.
			/// </summary>
			public const int coupon_title = 2131231366;

			public const int couponcomptitle = 2131231367;

			public const int couponDescrText = 2131231368;

			public const int couponIndicator = 2131231369;

			public const int coupons_list_view = 2131231370;

			/// <summary>
			/// couponsDialog_codeEditText, couponsDialog_daysLeftEditText and couponsDialog_okBtn
			/// (2131231371 to 2131231373) are separate from coupon_dialog_code_input,
			/// coupon_dialog_days_input and coupon_dialog_ok in the second block.
			/// </summary>
			public const int couponsDialog_codeEditText = 2131231371;

			public const int couponsDialog_daysLeftEditText = 2131231372;

			public const int couponsDialog_okBtn = 2131231373;

			public const int couponstate = 2131231374;

			public const int daily_trip_date = 2131231375;

			public const int daily_trip_day = 2131231376;

			public const int day_image = 2131231377;

			public const int day_txt = 2131231378;

			public const int day_vs_txt_contaier = 2131231379;

			public const int delete_content = 2131231380;

			public const int delete_extra_photos = 2131231381;

			public const int delete_user_account = 2131231382;

			public const int detailsReview = 2131231383;

			public const int dialog_area_search_view = 2131231384;

			public const int dialog_button_adventure = 2131231385;

			public const int dialog_button_conference_room = 2131231386;

			public const int dialog_button_pet_friendly = 2131231387;

			/// <summary>
			/// dialog_button_star_01 to dialog_button_star_10 use two-digit suffixes, so name order
			/// matches numeric order. Their values run 2131231388 to 2131231397, and
			/// dialog_button_star_n equals 2131231387 + n; for example, star_07 is 2131231394.
			/// Compare rbtn1 to rbtn10 below, where the suffixes are not padded.
			/// </summary>
			public const int dialog_button_star_01 = 2131231388;

			public const int dialog_button_star_02 = 2131231389;

			public const int dialog_button_star_03 = 2131231390;

			public const int dialog_button_star_04 = 2131231391;

			public const int dialog_button_star_05 = 2131231392;

			public const int dialog_button_star_06 = 2131231393;

			public const int dialog_button_star_07 = 2131231394;

			public const int dialog_button_star_08 = 2131231395;

			public const int dialog_button_star_09 = 2131231396;

			public const int dialog_button_star_10 = 2131231397;

			public const int dialog_button_wifi = 2131231398;

			public const int dialog_filter_all_areas_btn = 2131231399;

			public const int dialog_filter_hotels_btn = 2131231400;

			public const int dialog_filter_rent_btn = 2131231401;

			/// <summary>
			/// dialog_gps_cancel_btn, dialog_gps_off_btn and dialog_gps_on_btn (2131231402 to
			/// 2131231404) differ from gps_offBtn and gps_onBtn in the second block.
			/// </summary>
			public const int dialog_gps_cancel_btn = 2131231402;

			public const int dialog_gps_off_btn = 2131231403;

			public const int dialog_gps_on_btn = 2131231404;

			public const int dialog_max_price_tv = 2131231405;

			public const int dialog_min_price_tv = 2131231406;

			public const int dialog_range_price = 2131231407;

			public const int dialog_reviews_average_rating = 2131231408;

			public const int dialog_reviews_info_length = 2131231409;

			public const int dialog_reviews_listview = 2131231410;

			/// <summary>
			/// The five dialog_select_map_type_* identifiers are consecutive, 2131231411 to
			/// 2131231415, with the apply button first and the listview last.
			/// </summary>
			public const int dialog_select_map_type_apply_button = 2131231411;

			public const int dialog_select_map_type_item_name = 2131231412;

			public const int dialog_select_map_type_item_select_check_image = 2131231413;

			public const int dialog_select_map_type_item_unselect_image = 2131231414;

			public const int dialog_select_map_type_listview = 2131231415;

			public const int dialogBase_applyFilterBtn = 2131231416;

			public const int dialogBase_mapTitle = 2131231417;

			public const int dialogBase_resetFilterBtn = 2131231418;

			/// <summary>
			/// The capitalised Dialog* entries follow dialogBase_resetFilterBtn because "dialogb"
			/// sorts before "dialogf" when case is ignored. They run from DialogFiltersAreasButton
			/// (2131231419) to DialogSeeDoCategoryGroup (2131231426).
			/// </summary>
			public const int DialogFiltersAreasButton = 2131231419;

			public const int DialogFiltersAreasGroup = 2131231420;

			public const int DialogFiltersClearAllButton = 2131231421;

			public const int DialogFiltersDistanceTopView = 2131231422;

			public const int DialogFiltersTitle = 2131231423;

			public const int DialogSeeDoCategoriesSelectedText = 2131231424;

			public const int DialogSeeDoCategoryButton = 2131231425;

			public const int DialogSeeDoCategoryGroup = 2131231426;

			public const int direction_airline = 2131231427;

			public const int direction_city = 2131231428;

			public const int direction_container_fi = 2131231429;

			/// <summary>
			/// The direction_flight_* identifiers take 2131231430 to 2131231435, ordered by the
			/// word after direction_flight_, not by their position on screen.
			/// </summary>
			public const int direction_flight_arrival_time = 2131231430;

			public const int direction_flight_dept_time = 2131231431;

			public const int direction_flight_dest_airport = 2131231432;

			public const int direction_flight_number = 2131231433;

			public const int direction_flight_origin_airport = 2131231434;

			public const int direction_flight_stops = 2131231435;

			public const int directions_button_close = 2131231436;

			public const int distance = 2131231437;

			public const int distanceHeader = 2131231438;

			public const int distanceLayout = 2131231439;

			public const int dm_change = 2131231440;

			public const int dm_toggle = 2131231441;

			public const int download_map = 2131231442;

			public const int downloading_progress_bar = 2131231443;

			public const int editContainer = 2131231444;

			public const int email = 2131231445;

			public const int email_edit_text = 2131231446;

			public const int empty_info_layout = 2131231447;

			public const int empty_progress = 2131231448;

			public const int empty_view = 2131231449;

			public const int emptyElement = 2131231450;

			public const int ent_event_area_box = 2131231451;

			public const int entertainment_filters = 2131231452;

			public const int eve_details_text_from = 2131231453;

			public const int eve_details_text_from_value = 2131231454;

			/// <summary>
			/// The event_* identifiers, area through title, are 2131231455 to 2131231460. The
			/// item_fav_event_* and list_item_event_* families in the second block are separate
			/// identifiers with their own values.
			/// </summary>
			public const int event_area = 2131231455;

			public const int event_date = 2131231456;

			public const int event_distance = 2131231457;

			public const int event_fav = 2131231458;

			public const int event_image = 2131231459;

			public const int event_title = 2131231460;

			public const int events_calendar = 2131231461;

			public const int events_empty = 2131231462;

			public const int expand_image = 2131231463;

			public const int ExpandableItem1 = 2131231464;

			public const int ExpandableItem2 = 2131231465;

			public const int ExpandableItem3 = 2131231466;

			public const int ExpandableItem4 = 2131231467;

			public const int ExpandableItem5 = 2131231468;

			public const int ExpandableItem6 = 2131231469;

			public const int ExpandableItem7 = 2131231470;

			public const int expansion_arrow = 2131231471;

			public const int expansion_indicator = 2131231472;

			public const int favIcon = 2131231473;

			public const int FavoriteImage = 2131231474;

			public const int fb_signup = 2131231475;

			public const int fdv_description = 2131231476;

			public const int field_click = 2131231477;

			public const int fieldtext = 2131231478;

			public const int filter_area_selected_text = 2131231479;

			public const int filter_btn = 2131231480;

			/// <summary>
			/// The suffixes here are not padded, so name order puts 500 between 2000 and 5000. The
			/// values are 1000 = 2131231481, 2000 = 2131231482, 500 = 2131231483 and 5000 =
			/// 2131231484. Code that maps a distance to one of these must name each constant, not
			/// assume values rise with the distance.
			/// </summary>
			public const int filter_distance_1000 = 2131231481;

			public const int filter_distance_2000 = 2131231482;

			public const int filter_distance_500 = 2131231483;

			public const int filter_distance_5000 = 2131231484;

			public const int filter_event_from_date = 2131231485;

			public const int filter_event_to_date = 2131231486;

			public const int filter_kind_arrow = 2131231487;

			public const int filter_kind_selected_text = 2131231488;

			public const int filter_kind_text = 2131231489;

			public const int filter_max_price = 2131231490;

			public const int filter_min_price = 2131231491;

			public const int filter_price_slider = 2131231492;

			/// <summary>
			/// filter_stars_1 to filter_stars_5 are consecutive, 2131231493 to 2131231497, and
			/// filter_stars_n equals 2131231492 + n. They are separate from the one_star to
			/// five_star identifiers in the second block.
			/// </summary>
			public const int filter_stars_1 = 2131231493;

			public const int filter_stars_2 = 2131231494;

			public const int filter_stars_3 = 2131231495;

			public const int filter_stars_4 = 2131231496;

			public const int filter_stars_5 = 2131231497;

			public const int filter_sub_category_arrow = 2131231498;

			public const int filter_sub_category_selected_text = 2131231499;

			public const int filter_sub_category_text = 2131231500;

			public const int filterHeader = 2131231501;

			public const int filters_apply = 2131231502;

			public const int filters_areas = 2131231503;

			public const int filters_areas_arrow = 2131231504;

			public const int filters_btnAreas = 2131231505;

			public const int filters_btnCatOffers = 2131231506;

			public const int filters_clear = 2131231507;

			public const int filters_description = 2131231508;

			public const int filters_title = 2131231509;

			public const int filters_txtAreas = 2131231510;

			public const int filters_txtCatOffers = 2131231511;

			public const int filters_txtCatOffersSelection = 2131231512;

			/// <summary>
			/// FiltersDescriptionDescTv, FiltersDescriptionSortLayout, FiltersDescriptionSortSpin
			/// and FiltersDescriptionSortTv are distinct from filters_description_desc,
			/// filters_description_sort_spinner and filters_description_sort_text in the second
			/// block.
			/// </summary>
			public const int FiltersDescriptionDescTv = 2131231513;

			public const int FiltersDescriptionSortLayout = 2131231514;

			public const int FiltersDescriptionSortSpin = 2131231515;

			public const int FiltersDescriptionSortTv = 2131231516;

			public const int filtersIndicator = 2131231517;

			public const int flag_icon = 2131231518;

			public const int foodfun_filters = 2131231519;

			public const int footer_button_wrapper = 2131231520;

			public const int forgot_password = 2131231521;

			public const int forSecAndThirdView = 2131231522;

			public const int FragmentUsefulInfo_listView = 2131231523;

			public const int FragmentUsefulInfo_noResults = 2131231524;

			public const int frameFlightInfo = 2131231525;

			public const int fullDescrText = 2131231526;

			public const int fullname = 2131231527;

			public const int golist_button = 2131231528;

			public const int gomap_button = 2131231529;

			public const int google_signup = 2131231530;

			public const int group_checkbox = 2131231531;

			public const int group_item = 2131231532;

			public const int header = 2131231533;

			public const int header_click = 2131231534;

			public const int hidden_group = 2131231535;

			/// <summary>
			/// The four hotel_filter_* identifiers (2131231536 to 2131231539) come before
			/// hotel_filters (2131231540), because "hotel_filter_" sorts before "hotel_filters".
			/// </summary>
			public const int hotel_filter_amen = 2131231536;

			public const int hotel_filter_conf = 2131231537;

			public const int hotel_filter_petfr = 2131231538;

			public const int hotel_filter_wifi = 2131231539;

			public const int hotel_filters = 2131231540;

			public const int iconLanguage = 2131231541;

			public const int image = 2131231542;

			public const int image_view_weather_icon = 2131231543;

			/// <summary>
			/// image_view_widget_image_1 to image_view_widget_image_3 are consecutive, 2131231544
			/// to 2131231546. The matching text_view_widget_* identifiers further down follow the
			/// same one-to-three pattern.
			/// </summary>
			public const int image_view_widget_image_1 = 2131231544;

			public const int image_view_widget_image_2 = 2131231545;

			public const int image_view_widget_image_3 = 2131231546;

			public const int imageDetailsReviewIcon = 2131231547;

			public const int imageInfoDetailsFavorite = 2131231548;

			public const int imageInfoDetailsImage = 2131231549;

			public const int imageInfoDetailsShare = 2131231550;

			public const int imagesecPromotionalImage = 2131231551;

			public const int img_ind1 = 2131231552;

			public const int img_ind2 = 2131231553;

			public const int img_ind3 = 2131231554;

			public const int info_details_description = 2131231555;

			public const int info_panel = 2131231556;

			public const int infobox_image = 2131231557;

			public const int infobox_linearLayout = 2131231558;

			public const int infobox_nearby_points = 2131231559;

			public const int infobox_subCategory = 2131231560;

			public const int innerLayout = 2131231561;

			public const int iv_list_search = 2131231562;

			public const int ivCheckboxCntnr = 2131231563;

			public const int ivCheckboxSelected = 2131231564;

			public const int labelArea = 2131231565;

			public const int language_name = 2131231566;

			public const int LanguageList = 2131231567;

			public const int languages_list_layout = 2131231568;

			public const int last_sync_date = 2131231569;

			public const int lastname = 2131231570;

			public const int layout_empty_list = 2131231571;

			public const int layoutMarkAllAsRead = 2131231572;

			public const int layoutReleaseAll = 2131231573;

			public const int layoutSearch = 2131231574;

			public const int layoutSearchBar = 2131231575;

			public const int linear_layout_location_status = 2131231576;

			public const int linear_layout_weather_widget = 2131231577;

			public const int linearContactAddress = 2131231578;

			public const int linearContactCall = 2131231579;

			public const int linearContactEmail = 2131231580;

			public const int linearExtraPhotos = 2131231581;

			public const int linearInfoDetailsContactGeneral = 2131231582;

			public const int list_btn = 2131231583;

			public const int list_hr = 2131231584;

			public const int list_item_text = 2131231585;

			public const int list_parent_filters_divider = 2131231586;

			public const int list_view = 2131231587;

			public const int listFiltersDesc = 2131231588;

			public const int listview = 2131231589;

			/// <summary>
			/// login_facebook_button, login_google_button, login_login_button,
			/// login_password_textfield and login_username_textfield differ from the login_*
			/// identifiers in the second block, such as login_facebook at 2131231158.
			/// </summary>
			public const int login_facebook_button = 2131231590;

			public const int login_google_button = 2131231591;

			public const int login_login_button = 2131231592;

			public const int login_password_textfield = 2131231593;

			public const int login_username_textfield = 2131231594;

			public const int logo = 2131231595;

			public const int logo_text = 2131231596;

			public const int lvFavorites = 2131231597;

			public const int main_content_layout = 2131231598;

			public const int mainphoto = 2131231599;

			public const int MainView = 2131231600;

			/// <summary>
			/// map_attribution_txt here is separate from map_attribution (2131231182) in the second
			/// block. Likewise, map_zoomin and map_zoomout are separate from zoom_in and zoom_out.
			/// </summary>
			public const int map_attribution_txt = 2131231601;

			public const int map_btn = 2131231602;

			public const int map_gps_button = 2131231603;

			public const int map_zoomin = 2131231604;

			public const int map_zoomout = 2131231605;

			public const int mapDetails = 2131231606;

			public const int mapFullscreen = 2131231607;

			public const int mapIcon = 2131231608;

			public const int mapRelativeLayout = 2131231609;

			public const int mapTitle = 2131231610;

			/// <summary>
			/// mapView (2131231611) and the second block's mapview (2131231181) differ only in
			/// letter case. C# treats them as two constants with different values, so changing the
			/// case of one letter in a reference changes which view it finds.
			/// </summary>
			public const int mapView = 2131231611;

			public const int margin_bottom = 2131231612;

			public const int maxPriceTextView = 2131231613;

			public const int menu_button = 2131231614;

			public const int menu_buttons = 2131231615;

			public const int minorBalloonInfo = 2131231616;

			public const int minPriceTextView = 2131231617;

			public const int mode_separator = 2131231618;

			public const int my_trips_list_view = 2131231619;

			/// <summary>
			/// The nav_drawer_* identifiers run 2131231620 to 2131231638. They are a different set
			/// from the navdrawer_* identifiers in the second block (2131230998 to 2131231017),
			/// which have no underscore after "nav".
			/// </summary>
			public const int nav_drawer_close = 2131231620;

			public const int nav_drawer_coupons = 2131231621;

			public const int nav_drawer_drawer = 2131231622;

			public const int nav_drawer_Entertainment_section = 2131231623;

			public const int nav_drawer_favorites = 2131231624;

			public const int nav_drawer_food_fun_section = 2131231625;

			public const int nav_drawer_hotels_section = 2131231626;

			public const int nav_drawer_login = 2131231627;

			public const int nav_drawer_logout = 2131231628;

			public const int nav_drawer_maps = 2131231629;

			public const int nav_drawer_routes = 2131231630;

			public const int nav_drawer_see_do_section = 2131231631;

			public const int nav_drawer_settings = 2131231632;

			public const int nav_drawer_shopping_section = 2131231633;

			public const int nav_drawer_signup = 2131231634;

			public const int nav_drawer_sync_button = 2131231635;

			public const int nav_drawer_trips = 2131231636;

			public const int nav_drawer_update_content = 2131231637;

			public const int nav_drawer_useful_info_section = 2131231638;

			public const int navigation_next = 2131231639;

			public const int navigation_previous = 2131231640;

			public const int new_password = 2131231641;

			public const int no_coupons = 2131231642;

			public const int no_results_view = 2131231643;

			public const int noviewLanguage = 2131231644;

			public const int objects_list_recommended = 2131231645;

			/// <summary>
			/// The four Offline* identifiers (2131231646 to 2131231651 span) are distinct from
			/// offlineContent_mapsBox and offlineContent_photosBox in the second block.
			/// </summary>
			public const int OfflineDialogDownloadBtn = 2131231646;

			public const int OfflineDialogMapBox = 2131231647;

			public const int OfflineDialogPhotosBox = 2131231648;

			public const int OfflineDialogSkipBtn = 2131231649;

			public const int OfflineMapsDialogDownloadBtn = 2131231650;

			public const int OfflineMapsDialogSkipBtn = 2131231651;

			public const int ok_button = 2131231652;

			public const int old_password = 2131231653;

			public const int password = 2131231654;

			public const int password2 = 2131231655;

			public const int planImage = 2131231656;

			public const int popup_menu_item = 2131231657;

			public const int price = 2131231658;

			/// <summary>
			/// profile_firstname, profile_lastname and profile_nickname (2131231659 to 2131231661)
			/// are distinct from the settings_profile_* identifiers with the same endings in the
			/// second block.
			/// </summary>
			public const int profile_firstname = 2131231659;

			public const int profile_lastname = 2131231660;

			public const int profile_nickname = 2131231661;

			public const int progressExtraPhotos = 2131231662;

			public const int qrcode = 2131231663;

			public const int radio_male = 2131231664;

			public const int ratingsContainer = 2131231665;

			public const int ratingsDescription = 2131231666;

			public const int ratingsScore = 2131231667;

			/// <summary>
			/// Without padded suffixes, rbtn10 sorts straight after rbtn1. The values therefore run
			/// rbtn1 = 2131231668, rbtn10 = 2131231669, rbtn2 = 2131231670 and on to rbtn9 =
			/// 2131231677. Computing an identifier as a base plus a button number picks the wrong
			/// view from rbtn2 onward. The rating_* identifiers in the second block follow numeric
			/// order instead.
			/// </summary>
			public const int rbtn1 = 2131231668;

			public const int rbtn10 = 2131231669;

			public const int rbtn2 = 2131231670;

			public const int rbtn3 = 2131231671;

			public const int rbtn4 = 2131231672;

			public const int rbtn5 = 2131231673;

			public const int rbtn6 = 2131231674;

			public const int rbtn7 = 2131231675;

			public const int rbtn8 = 2131231676;

			public const int rbtn9 = 2131231677;

			public const int recommendedIndicator = 2131231678;

			public const int relative_layout_container_trips = 2131231679;

			public const int relative_layout_container_update_weather = 2131231680;

			/// <summary>
			/// Both relativeContactDirection (2131231682) and relativeContactDirections
			/// (2131231683) exist, as do relativeContactWebite (2131231685) and
			/// relativeContactWebsite (2131231686). Each pair holds different values, so the exact
			/// name decides which view is found.
			/// </summary>
			public const int relativeContactCall = 2131231681;

			public const int relativeContactDirection = 2131231682;

			public const int relativeContactDirections = 2131231683;

			public const int relativeContactEmail = 2131231684;

			public const int relativeContactWebite = 2131231685;

			public const int relativeContactWebsite = 2131231686;

			public const int release_button = 2131231687;

			public const int reputationReviewsCountTextView = 2131231688;

			/// <summary>
			/// The seven Review_* identifiers (2131231689 to 2131231695) are distinct from the
			/// list_item_review_* and write_review_* families in the second block.
			/// </summary>
			public const int Review_Cons = 2131231689;

			public const int Review_Pros = 2131231690;

			public const int Review_Rating = 2131231691;

			public const int Review_Text = 2131231692;

			public const int Review_Title = 2131231693;

			public const int Review_TravelDate = 2131231694;

			public const int Review_UserName = 2131231695;

			public const int Route_Description = 2131231696;

			public const int Route_DescriptionContainer = 2131231697;

			/// <summary>
			/// route_title (2131231701) and Route_Title (2131231702) differ only in letter case.
			/// They are adjacent because ordering ignores case, but C# treats them as two
			/// identifiers. RouteDescription and Route_Description are likewise distinct.
			/// </summary>
			public const int route_distance = 2131231698;

			public const int route_duration = 2131231699;

			public const int route_location = 2131231700;

			public const int route_title = 2131231701;

			public const int Route_Title = 2131231702;

			public const int route_travel = 2131231703;

			public const int route_travelmode = 2131231704;

			public const int RouteDescription = 2131231705;

			public const int routeinformation = 2131231706;

			public const int RouteList = 2131231707;

			/// <summary>
			/// routes_distance, routes_duration and routestop_count precede the RouteStop*
			/// identifiers. The RouteStopItem_* trio, CheckBox, Image and Title, is 2131231712 to
			/// 2131231714.
			/// </summary>
			public const int routes_distance = 2131231708;

			public const int routes_duration = 2131231709;

			public const int routestop_count = 2131231710;

			public const int RouteStopImage = 2131231711;

			public const int RouteStopItem_CheckBox = 2131231712;

			public const int RouteStopItem_Image = 2131231713;

			public const int RouteStopItem_Title = 2131231714;

			public const int RouteStopList = 2131231715;

			public const int RouteStopTitle = 2131231716;

			public const int RouteStopVisitedButton = 2131231717;

			public const int scrollViewDetails = 2131231718;

			public const int searchButton = 2131231719;

			public const int searchLayout = 2131231720;

			public const int seedo_filters = 2131231721;

			public const int SeeDoTopItem_Description = 2131231722;

			public const int SeeDoTopItem_Image = 2131231723;

			public const int selected_arrow = 2131231724;

			public const int selected_categories_text = 2131231725;

			/// <summary>
			/// The five SelectLanguage* identifiers (2131231726 to 2131231730) are distinct from
			/// the select_language_dialog_* identifiers in the second block.
			/// </summary>
			public const int SelectLanguageCheck = 2131231726;

			public const int SelectLanguageCountryFlagImage = 2131231727;

			public const int SelectLanguageDialogCancel = 2131231728;

			public const int SelectLanguageDialogProgressLabel = 2131231729;

			public const int SelectLanguageItemName = 2131231730;

			public const int send_button = 2131231731;

			public const int shopping_filters = 2131231732;

			public const int show_more_less_button = 2131231733;

			public const int showfavorites_button = 2131231734;

			public const int showfilter_button = 2131231735;

			public const int showMapOnCard = 2131231736;

			public const int showResButton = 2131231737;

			public const int sign_in_button = 2131231738;

			public const int sign_in_change = 2131231739;

			public const int sign_up_button = 2131231740;

			public const int skip_button = 2131231741;

			public const int slidingMenu = 2131231742;

			public const int star_recommended = 2131231743;

			public const int starContainer = 2131231744;

			public const int starsContainer = 2131231745;

			public const int subHeader = 2131231746;

			public const int tab_underline = 2131231747;

			public const int tabs_layout = 2131231748;

			public const int text_places_more_info = 2131231749;

			public const int text_user_write_review_rating_title = 2131231750;

			public const int text_view_current_date = 2131231751;

			public const int text_view_humidity = 2131231752;

			public const int text_view_temperature = 2131231753;

			/// <summary>
			/// text_view_widget_current_date_n equals 2131231753 + n, and text_view_widget_temp_n
			/// equals 2131231756 + n, for n from 1 to 3. For example, temp_2 is 2131231758.
			/// </summary>
			public const int text_view_widget_current_date_1 = 2131231754;

			public const int text_view_widget_current_date_2 = 2131231755;

			public const int text_view_widget_current_date_3 = 2131231756;

			public const int text_view_widget_temp_1 = 2131231757;

			public const int text_view_widget_temp_2 = 2131231758;

			public const int text_view_widget_temp_3 = 2131231759;

			public const int text_view_wind = 2131231760;

			/// <summary>
			/// textContactCall, textContactDirections, textContactEmail and textContactWebsite
			/// (2131231761 to 2131231764) are text views separate from the relativeContact*
			/// containers above.
			/// </summary>
			public const int textContactCall = 2131231761;

			public const int textContactDirections = 2131231762;

			public const int textContactEmail = 2131231763;

			public const int textContactWebsite = 2131231764;

			public const int textDetailsDescr = 2131231765;

			public const int textExtraPhotosCount = 2131231766;

			public const int textInfoDetailsTitle = 2131231767;

			public const int textMoreDetailsDescr = 2131231768;

			public const int textmysecInfotext = 2131231769;

			public const int textTripDepartReturn = 2131231770;

			public const int textViewA = 2131231771;

			public const int textviewsecLoginButton = 2131231772;

			public const int textviewsecSkipButton = 2131231773;

			public const int title_bar_back = 2131231774;

			public const int title_no_data = 2131231775;

			public const int travel_mode_image = 2131231776;

			/// <summary>
			/// The trip_* identifiers here (2131231777 to 2131231787) are separate from
			/// item_trip_info_*, item_tripdaily_* and trip_info_container in the second block.
			/// </summary>
			public const int trip_daily_item_duration = 2131231777;

			public const int trip_daily_item_HSV = 2131231778;

			public const int trip_daily_item_images = 2131231779;

			public const int trip_day_date_text_view = 2131231780;

			public const int trip_day_duration_text_view = 2131231781;

			public const int trip_day_note_text_view = 2131231782;

			public const int trip_day_plan_list_view = 2131231783;

			public const int trip_item_duration = 2131231784;

			public const int trip_item_from = 2131231785;

			public const int trip_item_title = 2131231786;

			public const int trip_plan_duration = 2131231787;

			public const int tripIndicator = 2131231788;

			public const int triplist_internal_route = 2131231789;

			public const int triplist_plans_description = 2131231790;

			public const int triplist_plans_title = 2131231791;

			public const int tripsDaily_list = 2131231792;

			public const int tv_no_filters = 2131231793;

			public const int tv_signup_btn = 2131231794;

			public const int tv_signup_log_in = 2131231795;

			public const int tvArea = 2131231796;

			public const int tvCouponCompany = 2131231797;

			public const int tvCouponDescription = 2131231798;

			public const int tvCouponTitle = 2131231799;

			public const int tvDistance = 2131231800;

			public const int tvPrice = 2131231801;

			public const int txt_no_results = 2131231802;

			public const int txtSearch = 2131231803;

			public const int txtSebUsefulTitle = 2131231804;

			public const int txtSubtitle = 2131231805;

			public const int useful_filters = 2131231806;

			public const int user_profile = 2131231807;

			/// <summary>
			/// The user_write_review_* identifiers (2131231808 to 2131231812) form another set,
			/// apart from write_review_* and btn_user_write_review_*.
			/// </summary>
			public const int user_write_review_cons = 2131231808;

			public const int user_write_review_pros = 2131231809;

			public const int user_write_review_review = 2131231810;

			public const int user_write_review_star_container = 2131231811;

			public const int user_write_review_title = 2131231812;

			public const int username_value = 2131231813;

			public const int username_wrapper = 2131231814;

			public const int viewExtraPhotosBack = 2131231815;

			public const int viewImageInfoBack = 2131231816;

			/// <summary>
			/// viewLanguage closes the first block at 2131231817. It is the last entry to follow
			/// the one-per-entry rule that began at ActionBar.
			/// </summary>
			public const int viewLanguage = 2131231817;

			/// <summary>
			/// The second block begins. It is still listed by name ignoring case, but its values do
			/// not follow listing order: actionbar_arrow is 2131230725, while actionbar_container,
			/// three entries later, is 2131230724. From here on, no value can be derived from its
			/// position in the list.
			/// </summary>
			public const int actionbar_arrow = 2131230725;

			public const int actionbar_base_main_view = 2131230735;

			public const int actionbar_container = 2131230724;

			public const int actionbar_list_markall_btn = 2131230734;

			public const int actionbar_list_release_btn = 2131230733;

			public const int actionbar_search_btn = 2131230732;

			public const int actionbar_search_cancel = 2131230731;

			public const int actionbar_search_container = 2131230729;

			public const int actionbar_search_text = 2131230730;

			public const int actionbar_subtitle = 2131230728;

			public const int actionbar_title = 2131230727;

			public const int actionbar_titles_container = 2131230726;

			public const int activities_filters_layout = 2131230847;

			/// <summary>
			/// ameaSelect (2131230835), petFriendlySelect (2131230836), confRoomSelect (2131230837)
			/// and wifiSelect (2131230838) are consecutive in value, even though they appear far
			/// apart in this listing.
			/// </summary>
			public const int ameaSelect = 2131230835;

			public const int amenitiesContainer = 2131230823;

			public const int amenitiesText = 2131230834;

			public const int applyButton = 2131230789;

			public const int areaExpandButton = 2131230776;

			public const int areaTextContainer = 2131230777;

			public const int bottomView = 2131230772;

			public const int bottomViewMain = 2131230839;

			/// <summary>
			/// The calendar_* identifiers are scattered in value. calendar_day_container is
			/// 2131230755 and calendar_grid is 2131230762, but calendar_container, calendar,
			/// calendar_list_no_results and calendar_list sit at 2131230904 to 2131230908.
			/// </summary>
			public const int calendar = 2131230906;

			public const int calendar_container = 2131230904;

			public const int calendar_date_display = 2131230759;

			public const int calendar_day_container = 2131230755;

			public const int calendar_day_text = 2131230756;

			public const int calendar_grid = 2131230762;

			public const int calendar_hasevent_indicator = 2131230757;

			public const int calendar_header = 2131230761;

			public const int calendar_list = 2131230908;

			public const int calendar_list_no_results = 2131230907;

			public const int calendar_next_button = 2131230760;

			public const int calendar_prev_button = 2131230758;

			public const int categoryExpandButton = 2131230791;

			public const int categoryText = 2131230780;

			public const int categoryTextContainer = 2131230792;

			public const int categoryTextTitle = 2131230867;

			public const int chooseFromDate = 2131230785;

			public const int chooseToDate = 2131230787;

			/// <summary>
			/// clamp (2131230721), mirror (2131230722) and repeat (2131230723) are consecutive in
			/// value, though listed far apart by name.
			/// </summary>
			public const int clamp = 2131230721;

			public const int clearButton = 2131230790;

			public const int cluster_count = 2131230737;

			public const int confRoomSelect = 2131230837;

			/// <summary>
			/// The coupon_details_* identifiers take values between 2131230745 and 2131230754.
			/// coupons_details_qr_image (2131230751), with an s, lies inside that range but is a
			/// separate name.
			/// </summary>
			public const int coupon_checkbox = 2131231026;

			public const int coupon_checkbox_container = 2131231025;

			public const int coupon_details_info_company = 2131230749;

			public const int coupon_details_info_container = 2131230745;

			public const int coupon_details_info_description = 2131230748;

			public const int coupon_details_info_title = 2131230747;

			public const int coupon_details_qr_code = 2131230753;

			public const int coupon_details_qr_code_container = 2131230752;

			public const int coupon_details_use_coupon_button = 2131230754;

			public const int coupon_details_used_text = 2131230750;

			public const int coupon_dialog_code_input = 2131230767;

			public const int coupon_dialog_days_input = 2131230769;

			public const int coupon_dialog_ok = 2131230764;

			public const int coupon_dialog_submit_btn = 2131230770;

			public const int coupon_info_company = 2131231030;

			public const int coupon_info_container = 2131231024;

			public const int coupon_info_description = 2131231029;

			public const int coupon_info_title = 2131231028;

			public const int coupon_view = 2131231023;

			public const int coupons_bottom_button = 2131230738;

			public const int coupons_details_qr_image = 2131230751;

			public const int coupons_icon = 2131230746;

			public const int coupons_icon_container = 2131231027;

			public const int coupons_list = 2131230740;

			public const int coupons_list_progress = 2131230739;

			public const int coupons_message_body = 2131230765;

			public const int coupons_message_success = 2131230763;

			public const int coupons_sync_date = 2131230741;

			public const int datePickerBackground = 2131230783;

			public const int datesText = 2131230782;

			public const int description_txt = 2131230771;

			/// <summary>
			/// In each detailsAmenities_* pair, the _on value is one below the _off value, although
			/// _off is listed first. For example, detailsAmenities_amea_on is 2131230942 and
			/// detailsAmenities_amea_off is 2131230943; conf, pet and wifi follow the same pattern
			/// up to wifi_off at 2131230949.
			/// </summary>
			public const int detailsAmenities_amea_off = 2131230943;

			public const int detailsAmenities_amea_on = 2131230942;

			public const int detailsAmenities_conf_off = 2131230945;

			public const int detailsAmenities_conf_on = 2131230944;

			public const int detailsAmenities_pet_off = 2131230947;

			public const int detailsAmenities_pet_on = 2131230946;

			public const int detailsAmenities_wifi_off = 2131230949;

			public const int detailsAmenities_wifi_on = 2131230948;

			public const int details_actionbar_arrow = 2131230940;

			public const int details_actionbar_container = 2131230939;

			public const int details_actionbar_title = 2131230941;

			public const int details_amenities_btn = 2131230926;

			public const int details_amenities_container = 2131230927;

			public const int details_book = 2131230923;

			/// <summary>
			/// details_browse_arrow_left (2131230950) and details_browse_arrow_right (2131230952)
			/// straddle details_browse_text (2131230951). Here value order differs from the
			/// alphabetical order in which right sorts after text.
			/// </summary>
			public const int details_browse_arrow_left = 2131230950;

			public const int details_browse_arrow_right = 2131230952;

			public const int details_browse_text = 2131230951;

			public const int details_call = 2131230957;

			public const int details_camera = 2131230977;

			public const int details_contact_address = 2131230955;

			public const int details_contact_address_container = 2131230954;

			public const int details_contact_container = 2131230953;

			public const int details_contact_directions_container = 2131230965;

			public const int details_contact_email = 2131230961;

			public const int details_contact_email_container = 2131230959;

			public const int details_contact_phone = 2131230958;

			public const int details_contact_phone_container = 2131230956;

			public const int details_contact_url = 2131230964;

			public const int details_contact_url_container = 2131230962;

			public const int details_dates = 2131230902;

			public const int details_dates_title = 2131230901;

			public const int details_description_container = 2131230967;

			public const int details_description_more = 2131230971;

			public const int details_description_text = 2131230970;

			public const int details_description_title_divLine = 2131230969;

			public const int details_description_title_text = 2131230968;

			public const int details_directions = 2131230966;

			public const int details_email = 2131230960;

			public const int details_extra_photos_btn = 2131230980;

			public const int details_extra_photos_text = 2131230979;

			public const int details_image = 2131230972;

			public const int details_location = 2131230924;

			public const int details_mapview = 2131230982;

			public const int details_miniMap = 2131230981;

			public const int details_photos_container = 2131230976;

			public const int details_photos_text = 2131230978;

			public const int details_price_text = 2131230975;

			public const int details_rating = 2131230925;

			public const int details_ratings_number = 2131230983;

			public const int details_ratings_stars = 2131230892;

			public const int details_ratings_write = 2131230984;

			public const int details_scrollview = 2131230900;

			public const int details_share = 2131230973;

			public const int details_title = 2131230903;

			/// <summary>
			/// The six details_uibuttons_* identifiers run from map (2131230985) to web
			/// (2131230990) in value, while alphabetical listing starts with call.
			/// </summary>
			public const int details_uibuttons_call = 2131230988;

			public const int details_uibuttons_directions = 2131230986;

			public const int details_uibuttons_email = 2131230989;

			public const int details_uibuttons_map = 2131230985;

			public const int details_uibuttons_share = 2131230987;

			public const int details_uibuttons_web = 2131230990;

			public const int details_web = 2131230963;

			public const int dialog_coupons_code = 2131230766;

			public const int dialog_coupons_dates = 2131230768;

			public const int dialog_download_maps_backgroundView = 2131230860;

			public const int dialog_events_kinds = 2131230781;

			public const int dialog_filter_distance_container = 2131230775;

			public const int dialog_map_select_list = 2131230856;

			public const int dialog_reviews_list = 2131230866;

			public const int dialog_reviews_rating = 2131230865;

			public const int dialog_reviews_title = 2131230864;

			public const int dialog_seedo_selectedcategories = 2131230868;

			public const int divider = 2131230869;

			public const int download_maps_back = 2131230863;

			public const int download_maps_downloadBtn = 2131230862;

			public const int download_maps_message_top = 2131230861;

			public const int drawer_base_main_view = 2131231226;

			/// <summary>
			/// drawer_layout (2131231225) has a lower value than drawer_base_main_view
			/// (2131231226), even though drawer_base sorts first.
			/// </summary>
			public const int drawer_layout = 2131231225;

			public const int entertainment_filters_layout = 2131230851;

			public const int eventKindExpandButton = 2131230779;

			public const int events_list = 2131230910;

			public const int events_list_container = 2131230909;

			public const int exp_btn_container = 2131230917;

			public const int expandable_activities = 2131230846;

			public const int expandable_entertainment = 2131230850;

			public const int expandable_foodfun = 2131230848;

			public const int expandable_group = 2131230913;

			public const int expandable_hotel = 2131230842;

			public const int expandable_seedo = 2131230844;

			public const int expandable_shopping = 2131230852;

			public const int expandable_useful = 2131230854;

			public const int favorite_title = 2131231049;

			public const int favorites_list = 2131230918;

			public const int favourite_img = 2131230974;

			public const int filterTitle = 2131230773;

			/// <summary>
			/// filter_distance_0 has the highest value of its group, 2131230995. filter_distance_1
			/// to filter_distance_4 are 2131230991 to 2131230994. These five are distinct from
			/// filter_distance_500 and the other filter_distance_* identifiers in the first block.
			/// </summary>
			public const int filter_distance_0 = 2131230995;

			public const int filter_distance_1 = 2131230991;

			public const int filter_distance_2 = 2131230992;

			public const int filter_distance_3 = 2131230993;

			public const int filter_distance_4 = 2131230994;

			public const int filter_indicator = 2131230937;

			public const int filters_arealist = 2131230841;

			public const int filters_description_desc = 2131230922;

			public const int filters_description_sort_spinner = 2131230921;

			public const int filters_description_sort_text = 2131230920;

			public const int filters_sort_container = 2131230919;

			/// <summary>
			/// one_star to five_star are 2131230817 to 2131230821 in numeric order, so for n from 1
			/// to 5 the value is 2131230816 + n. The listing scatters them alphabetically: five,
			/// four, one, three, two.
			/// </summary>
			public const int five_star = 2131230821;

			public const int foodfun_categories_checkbox = 2131230914;

			public const int foodfun_categories_expand_button = 2131230916;

			public const int foodfun_categories_title = 2131230915;

			public const int foodfun_filters_layout = 2131230849;

			public const int foodfun_subcategories_checkbox = 2131230912;

			public const int foodfun_subcategories_title = 2131230911;

			public const int footer_container = 2131230742;

			public const int footer_favorites = 2131230933;

			public const int footer_filter_icon = 2131230936;

			public const int footer_filters = 2131230935;

			public const int footer_list = 2131230938;

			public const int footer_login = 2131230930;

			public const int footer_logout = 2131230931;

			public const int footer_map = 2131230932;

			public const int footer_menu = 2131230934;

			public const int forgot_password_btn = 2131230799;

			public const int forgot_password_email = 2131230798;

			public const int four_star = 2131230820;

			public const int fromText = 2131230784;

			/// <summary>
			/// Most get_to_athens_* identifiers before the group and child entries lie between
			/// 2131230800 and 2131230813. get_to_athens_modes_fly, train, bus and ferry are
			/// 2131231065 to 2131231068, and the group icons plane, train, bus, ferry and timer are
			/// 2131231069 to 2131231073.
			/// </summary>
			public const int get_to_athens_airline_info = 2131230805;

			public const int get_to_athens_airline_name = 2131230806;

			public const int get_to_athens_arrival = 2131230813;

			public const int get_to_athens_child_mode = 2131231059;

			public const int get_to_athens_child_origin = 2131231061;

			public const int get_to_athens_child_price = 2131231060;

			public const int get_to_athens_child_timetable = 2131231062;

			public const int get_to_athens_close_button = 2131230800;

			public const int get_to_athens_departure = 2131230809;

			public const int get_to_athens_expand_button = 2131231064;

			public const int get_to_athens_flight_no = 2131230807;

			public const int get_to_athens_from = 2131230804;

			public const int get_to_athens_from_airport = 2131230808;

			public const int get_to_athens_from_container = 2131230802;

			public const int get_to_athens_from_text = 2131230803;

			public const int get_to_athens_group_bubble_duration = 2131231074;

			public const int get_to_athens_group_icon_bus = 2131231071;

			public const int get_to_athens_group_icon_ferry = 2131231072;

			public const int get_to_athens_group_icon_plane = 2131231069;

			public const int get_to_athens_group_icon_timer = 2131231073;

			public const int get_to_athens_group_icon_train = 2131231070;

			public const int get_to_athens_list_container = 2131230801;

			public const int get_to_athens_modes_bus = 2131231067;

			public const int get_to_athens_modes_ferry = 2131231068;

			public const int get_to_athens_modes_fly = 2131231065;

			public const int get_to_athens_modes_train = 2131231066;

			public const int get_to_athens_number = 2131231063;

			public const int get_to_athens_number_of_stops = 2131230811;

			public const int get_to_athens_plane_icon = 2131230810;

			public const int get_to_athens_to_airport = 2131230812;

			/// <summary>
			/// gps_offBtn (2131230814) and gps_onBtn (2131230815) are adjacent in value and
			/// separate from the dialog_gps_* identifiers in the first block.
			/// </summary>
			public const int gps_offBtn = 2131230814;

			public const int gps_onBtn = 2131230815;

			public const int hotel_stars = 2131230996;

			public const int hotels_filters_layout = 2131230843;

			public const int hotels_list = 2131230929;

			public const int icon_book = 2131231087;

			public const int icon_coupons = 2131231088;

			public const int icon_locMarker = 2131231040;

			public const int icon_myTrip = 2131231089;

			public const int info_dialog_downloadBtn = 2131230859;

			public const int info_dialog_next = 2131230816;

			public const int info_update_dialog_backgroundView = 2131230889;

			/// <summary>
			/// The infobox_* identifiers in this block, from 2131231186 to 2131231201, differ from
			/// infobox_image, infobox_linearLayout, infobox_nearby_points and infobox_subCategory
			/// in the first block.
			/// </summary>
			public const int infobox_category = 2131231190;

			public const int infobox_description = 2131231191;

			public const int infobox_details_button = 2131231189;

			public const int infobox_line_divider = 2131231193;

			public const int infobox_nearby_point_image = 2131231194;

			public const int infobox_nearby_point_text = 2131231195;

			public const int infobox_nearby_points_container = 2131231192;

			public const int infobox_point_photo = 2131231186;

			public const int infobox_route_distance = 2131231201;

			public const int infobox_route_duration = 2131231200;

			public const int infobox_route_info = 2131231197;

			public const int infobox_route_modeimage = 2131231199;

			public const int infobox_route_title = 2131231196;

			public const int infobox_route_transit_info = 2131231198;

			public const int infobox_title = 2131231188;

			public const int infobox_top = 2131231187;

			public const int innerClearButton = 2131230788;

			public const int item_amenity_img = 2131231021;

			public const int item_amenity_text = 2131231022;

			public const int item_distance = 2131231042;

			public const int item_event_cell = 2131231032;

			public const int item_event_info_container = 2131231035;

			public const int item_fav_event_area = 2131231047;

			public const int item_fav_event_area_container = 2131231046;

			public const int item_fav_event_date = 2131231048;

			public const int item_fav_event_image = 2131231043;

			public const int item_fav_event_kind = 2131231045;

			public const int item_fav_event_title = 2131231044;

			public const int item_foodfun_cell = 2131231050;

			public const int item_foodfun_distance = 2131231057;

			public const int item_foodfun_image = 2131231052;

			public const int item_foodfun_image_container = 2131231034;

			public const int item_foodfun_info_area = 2131231056;

			public const int item_foodfun_info_area_container = 2131231055;

			public const int item_foodfun_info_category = 2131231054;

			public const int item_foodfun_info_container = 2131231051;

			public const int item_foodfun_info_price = 2131231058;

			public const int item_foodfun_info_title = 2131231053;

			public const int item_hotel_cell = 2131231075;

			public const int item_hotel_distance = 2131231085;

			public const int item_hotel_image = 2131231078;

			public const int item_hotel_image_container = 2131231076;

			public const int item_hotel_info_area = 2131231084;

			public const int item_hotel_info_area_container = 2131231083;

			public const int item_hotel_info_container = 2131231077;

			public const int item_hotel_info_price = 2131231086;

			public const int item_hotel_info_title = 2131231079;

			public const int item_hotel_rating = 2131231082;

			public const int item_hotel_rating_container = 2131231080;

			public const int item_hotel_rating_desc = 2131231081;

			public const int item_routedetails_checkbox = 2131231132;

			public const int item_routedetails_dividers = 2131231128;

			public const int item_routedetails_image = 2131231129;

			public const int item_routedetails_info_title = 2131231131;

			public const int item_seedo_cell = 2131231139;

			public const int item_seedo_image = 2131231142;

			public const int item_seedo_image_container = 2131231140;

			public const int item_seedo_info_area = 2131231146;

			public const int item_seedo_info_area_container = 2131231145;

			public const int item_seedo_info_container = 2131231141;

			public const int item_seedo_info_title = 2131231143;

			public const int item_seedo_kind = 2131231144;

			/// <summary>
			/// item_touch_helper_previous_elevation holds 2131230720, one below clamp (2131230721).
			/// Like clamp, mirror and repeat, its value sits far from its neighbours in the
			/// listing.
			/// </summary>
			public const int item_touch_helper_previous_elevation = 2131230720;

			public const int item_trip_info_duration = 2131231100;

			public const int item_trip_info_from_to = 2131231101;

			public const int item_trip_info_title = 2131231099;

			public const int item_tripdaily_date = 2131231103;

			public const int item_tripdaily_day_text = 2131231102;

			public const int item_tripdaily_duration = 2131231104;

			public const int item_tripdaily_hsv_image_container = 2131231105;

			public const int item_tripdaily_image_container = 2131231106;

			public const int item_tripdaydetails_duration = 2131231112;

			public const int item_tripdaydetails_image = 2131231108;

			public const int item_tripdaydetails_image_container = 2131231107;

			public const int item_tripdaydetails_info_container = 2131231109;

			public const int item_tripdaydetails_info_description_text = 2131231111;

			public const int item_tripdaydetails_info_title = 2131231110;

			public const int item_tripdaydetails_mode_container = 2131231115;

			public const int item_tripdaydetails_mode_distance = 2131231118;

			public const int item_tripdaydetails_mode_duration = 2131231117;

			public const int item_tripdaydetails_mode_icon = 2131231116;

			public const int item_tripdaydetails_otherpoints_title = 2131231114;

			public const int linearLayout3 = 2131231206;

			/// <summary>
			/// The list_item_event_* identifiers do not follow listing order. list_item_event_img
			/// is 2131231036, date 2131231037, title 2131231038, area_container 2131231039 and area
			/// 2131231041, with icon_locMarker at 2131231040 in the gap.
			/// </summary>
			public const int list_item_event_area = 2131231041;

			public const int list_item_event_area_container = 2131231039;

			public const int list_item_event_date = 2131231037;

			public const int list_item_event_img = 2131231036;

			public const int list_item_event_title = 2131231038;

			public const int list_item_map_select_empty = 2131231095;

			public const int list_item_map_select_filled = 2131231096;

			public const int list_item_map_select_text = 2131231094;

			public const int list_item_myroutes_decription = 2131231135;

			public const int list_item_myroutes_decription_container = 2131231134;

			public const int list_item_myroutes_title = 2131231133;

			public const int list_item_review_cons = 2131231124;

			public const int list_item_review_cons_container = 2131231123;

			public const int list_item_review_date = 2131231120;

			public const int list_item_review_pros = 2131231126;

			public const int list_item_review_pros_container = 2131231125;

			public const int list_item_review_rating = 2131231121;

			public const int list_item_review_text = 2131231127;

			public const int list_item_review_title = 2131231122;

			public const int list_item_review_username = 2131231119;

			public const int list_item_seedo_arrow = 2131231138;

			public const int list_item_seedo_description = 2131231137;

			public const int list_item_seedo_image = 2131231136;

			public const int list_recommended_indicator = 2131231031;

			public const int list_tab_selector = 2131230997;

			public const int listview_filters_desc = 2131230928;

			public const int listview_list = 2131231235;

			public const int listview_no_results_text = 2131230743;

			public const int listview_tabs_container = 2131230905;

			/// <summary>
			/// The login_*_icon values interleave with signup_* values. For example,
			/// signup_firstname is 2131231236, login_users_icon 2131231237, signup_lastname
			/// 2131231238 and login_email_icon 2131231239, continuing to signup_password_rpt at
			/// 2131231244. Adjacent values therefore do not imply related views.
			/// </summary>
			public const int login_cpass_icon = 2131231243;

			public const int login_createAccount = 2131231159;

			public const int login_email_icon = 2131231239;

			public const int login_facebook = 2131231158;

			public const int login_forgotPassword = 2131231160;

			public const int login_google = 2131231157;

			public const int login_loginBtn = 2131231156;

			public const int login_pass_icon = 2131231241;

			public const int login_password = 2131231155;

			public const int login_password_icon = 2131231154;

			public const int login_top_layout = 2131231151;

			public const int login_user_icon = 2131231152;

			public const int login_username = 2131231153;

			public const int login_users_icon = 2131231237;

			/// <summary>
			/// The four mainActivity_* identifiers are 2131231161 to 2131231164. startExploring
			/// (2131231162) has a lower value than login (2131231163), although it is listed last.
			/// </summary>
			public const int mainActivity_container = 2131231161;

			public const int mainActivity_login = 2131231163;

			public const int mainActivity_signup = 2131231164;

			public const int mainActivity_startExploring = 2131231162;

			/// <summary>
			/// The mainMenu_* identifiers span 2131231166 to 2131231180. The weather-update
			/// identifiers update_weather_container and update_weather_manually fall inside this
			/// range at 2131231175 and 2131231176.
			/// </summary>
			public const int mainMenu_bottomButtonsContainer = 2131231177;

			public const int mainMenu_coupons = 2131231180;

			public const int mainMenu_currentdate = 2131231174;

			public const int mainMenu_events = 2131231171;

			public const int mainMenu_food = 2131231170;

			public const int mainMenu_hotels = 2131231166;

			public const int mainMenu_hotels_text = 2131231167;

			public const int mainMenu_routes = 2131231179;

			public const int mainMenu_seedo = 2131231168;

			public const int mainMenu_seedo_text = 2131231169;

			public const int mainMenu_shopping = 2131231172;

			public const int mainMenu_trips = 2131231178;

			public const int mainMenu_useful = 2131231173;

			public const int map_attribution = 2131231182;

			/// <summary>
			/// mapview (2131231181) differs from mapView in the first block only by letter case. It
			/// is also distinct from details_mapview (2131230982).
			/// </summary>
			public const int mapview = 2131231181;

			public const int markerpopup = 2131230736;

			public const int menu_logo = 2131231165;

			public const int menu_recycler_view = 2131231267;

			public const int mirror = 2131230722;

			public const int my_location = 2131231183;

			public const int my_trips_daily_header = 2131231214;

			public const int myroute_details_routestops_container = 2131231209;

			public const int myroute_details_showmore_container = 2131231208;

			public const int myroutes_details_description = 2131231207;

			public const int myroutes_details_image = 2131231203;

			public const int myroutes_details_info_container = 2131231204;

			public const int myroutes_details_routestops_map_button = 2131231211;

			public const int myroutes_details_routestops_title = 2131231210;

			public const int myroutes_details_title = 2131231205;

			public const int myroutes_list = 2131231202;

			public const int mytrips_daily_get_to_athens_button = 2131231216;

			public const int mytrips_daily_info_from_text = 2131231215;

			public const int mytrips_daily_list = 2131231217;

			public const int mytrips_list = 2131231213;

			/// <summary>
			/// The navdrawer_* identifiers run from navdrawer_home (2131230998) to
			/// navdrawer_register (2131231017). They are distinct from the first block's
			/// nav_drawer_* set.
			/// </summary>
			public const int navdrawer_appdata = 2131231007;

			public const int navdrawer_container_usermenu = 2131231008;

			public const int navdrawer_coupons = 2131231012;

			public const int navdrawer_events = 2131231003;

			public const int navdrawer_favorites = 2131231006;

			public const int navdrawer_foodfun = 2131231002;

			public const int navdrawer_home = 2131230998;

			public const int navdrawer_hotels = 2131231000;

			public const int navdrawer_login = 2131231016;

			public const int navdrawer_logout = 2131231015;

			public const int navdrawer_map = 2131230999;

			public const int navdrawer_register = 2131231017;

			public const int navdrawer_routes = 2131231011;

			public const int navdrawer_seedo = 2131231001;

			public const int navdrawer_settings = 2131231014;

			public const int navdrawer_shopping = 2131231004;

			public const int navdrawer_trips = 2131231010;

			public const int navdrawer_useful = 2131231005;

			public const int navdrawer_user = 2131231009;

			public const int navdrawer_userdata = 2131231013;

			/// <summary>
			/// nearMe500 through nearMe5000 are 2131231228 to 2131231231, rising with the distance,
			/// and nearMeAuto sits just below at 2131231227. The listing order, 1000, 2000, 500,
			/// 5000, Auto, differs from value order.
			/// </summary>
			public const int nearMe1000 = 2131231229;

			public const int nearMe2000 = 2131231230;

			public const int nearMe500 = 2131231228;

			public const int nearMe5000 = 2131231231;

			public const int nearMeAuto = 2131231227;

			public const int offlineContent_mapsBox = 2131230857;

			public const int offlineContent_photosBox = 2131230858;

			public const int one_star = 2131230817;

			public const int petFriendlySelect = 2131230836;

			public const int popup_close = 2131231020;

			public const int popup_container = 2131231018;

			public const int popup_language_select_close = 2131231232;

			public const int popup_language_select_text = 2131231233;

			public const int popup_text = 2131231019;

			/// <summary>
			/// priceFrom (2131230795), priceTo (2131230796) and priceSlider (2131230797) follow
			/// screen-style order in value, while the listing puts priceSlider between them.
			/// </summary>
			public const int priceFrom = 2131230795;

			public const int priceSlider = 2131230797;

			public const int priceTo = 2131230796;

			/// <summary>
			/// rating_1 to rating_10 follow numeric order in value: rating_n equals 2131230823 + n,
			/// so rating_10 is 2131230833. The listing places rating_10 second because it sorts by
			/// text. This is the opposite of rbtn1 to rbtn10 in the first block.
			/// </summary>
			public const int ratingText = 2131230822;

			public const int rating_1 = 2131230824;

			public const int rating_10 = 2131230833;

			public const int rating_2 = 2131230825;

			public const int rating_3 = 2131230826;

			public const int rating_4 = 2131230827;

			public const int rating_5 = 2131230828;

			public const int rating_6 = 2131230829;

			public const int rating_7 = 2131230830;

			public const int rating_8 = 2131230831;

			public const int rating_9 = 2131230832;

			public const int repeat = 2131230723;

			public const int rightarrow = 2131231033;

			public const int route_number = 2131231234;

			public const int route_selected_container = 2131231130;

			public const int routestops_list = 2131231212;

			public const int scroller = 2131230744;

			public const int seedo_filters_layout = 2131230845;

			/// <summary>
			/// The select_language_dialog_* identifiers are not sequential with one another.
			/// select_language_dialog_logo is 2131230871 and select_language_dialog_list is
			/// 2131230872, while the item_* identifiers run 2131231147 to 2131231150.
			/// </summary>
			public const int select_language_dialog_item_checkbox = 2131231149;

			public const int select_language_dialog_item_loading_indicator = 2131231148;

			public const int select_language_dialog_item_progress = 2131231150;

			public const int select_language_dialog_item_title = 2131231147;

			public const int select_language_dialog_list = 2131230872;

			public const int select_language_dialog_logo = 2131230871;

			public const int selectedAreasText = 2131230778;

			public const int selectedCategoriesText = 2131230793;

			/// <summary>
			/// The settings_* identifiers fall mainly in 2131230873 to 2131230888. The exceptions
			/// are settings_close (2131230870) and the settings_languages_* item images (2131231090
			/// to 2131231092).
			/// </summary>
			public const int settings_app_content = 2131230877;

			public const int settings_close = 2131230870;

			public const int settings_language = 2131230873;

			public const int settings_languages_available = 2131230881;

			public const int settings_languages_available_item_selected_img = 2131231092;

			public const int settings_languages_available_item_unselected_img = 2131231091;

			public const int settings_languages_download = 2131230882;

			public const int settings_languages_download_item_img = 2131231093;

			public const int settings_languages_item_name = 2131231090;

			public const int settings_location_btn = 2131230880;

			public const int settings_maps = 2131230876;

			public const int settings_password = 2131230874;

			public const int settings_password_new = 2131230884;

			public const int settings_password_old = 2131230883;

			public const int settings_password_submit = 2131230885;

			public const int settings_personal_data = 2131230879;

			public const int settings_photos = 2131230878;

			public const int settings_profile = 2131230875;

			public const int settings_profile_firstname = 2131230886;

			public const int settings_profile_lastname = 2131230887;

			public const int settings_profile_nickname = 2131230888;

			public const int shopping_filters_layout = 2131230853;

			public const int signup_btn = 2131231247;

			public const int signup_email = 2131231240;

			public const int signup_facebook = 2131231249;

			public const int signup_female = 2131231246;

			public const int signup_firstname = 2131231236;

			public const int signup_google = 2131231248;

			public const int signup_lastname = 2131231238;

			public const int signup_login = 2131231250;

			public const int signup_male = 2131231245;

			public const int signup_password = 2131231242;

			public const int signup_password_rpt = 2131231244;

			/// <summary>
			/// The splash_* identifiers span 2131231251 to 2131231266 in an order unrelated to
			/// their names. For example, splash_screen_container is 2131231251, the lowest, while
			/// splash_tabs_skip is 2131231266, the highest.
			/// </summary>
			public const int splash_MiddleRow = 2131231263;

			public const int splash_backgroundView = 2131231255;

			public const int splash_bottomRow = 2131231264;

			public const int splash_log_bar = 2131231259;

			public const int splash_logo = 2131231261;

			public const int splash_mid = 2131231254;

			public const int splash_padding = 2131231260;

			public const int splash_screen_container = 2131231251;

			public const int splash_screen_logo_icon = 2131231253;

			public const int splash_screen_logo_text = 2131231252;

			public const int splash_tabs_first_bullet = 2131231256;

			public const int splash_tabs_login = 2131231265;

			public const int splash_tabs_second_bullet = 2131231257;

			public const int splash_tabs_skip = 2131231266;

			public const int splash_tabs_third_bullet = 2131231258;

			public const int splash_topRow = 2131231262;

			public const int textNearMe = 2131230774;

			public const int textPriceRange = 2131230794;

			public const int three_star = 2131230819;

			public const int toText = 2131230786;

			public const int topView = 2131230840;

			public const int trip_day_plan_second_row = 2131231113;

			public const int trip_info_container = 2131231097;

			public const int trip_selected_container = 2131231098;

			/// <summary>
			/// The tripdaydetails_browser_* identifiers take 2131231219 to 2131231222.
			/// tripdayplan_list (2131231223) and tripdaydetails_note (2131231224) follow them.
			/// </summary>
			public const int tripdaydetails_browser = 2131231218;

			public const int tripdaydetails_browser_arrow_left = 2131231219;

			public const int tripdaydetails_browser_arrow_right = 2131231222;

			public const int tripdaydetails_browser_day_text = 2131231220;

			public const int tripdaydetails_browser_duration = 2131231221;

			public const int tripdaydetails_note = 2131231224;

			public const int tripdayplan_list = 2131231223;

			public const int two_star = 2131230818;

			public const int update_weather_container = 2131231175;

			public const int update_weather_manually = 2131231176;

			public const int updated_content_message_top = 2131230890;

			public const int useful_filters_layout = 2131230855;

			public const int viewpager = 2131231268;

			/// <summary>
			/// weather_widget is 2131231269. Today's icon, temp, wind and humidity take 2131231270
			/// to 2131231273. Each later day has text, icon and temp in that value order; for the
			/// third day these are 2131231277, 2131231278 and 2131231279. The fourth day's temp,
			/// 2131231282, is one below ActionBar's 2131231283.
			/// </summary>
			public const int weather_fourth_day_icon = 2131231281;

			public const int weather_fourth_day_temp = 2131231282;

			public const int weather_fourth_day_text = 2131231280;

			public const int weather_second_day_icon = 2131231275;

			public const int weather_second_day_temp = 2131231276;

			public const int weather_second_day_text = 2131231274;

			public const int weather_third_day_icon = 2131231278;

			public const int weather_third_day_temp = 2131231279;

			public const int weather_third_day_text = 2131231277;

			public const int weather_today_humidity = 2131231273;

			public const int weather_today_icon = 2131231270;

			public const int weather_today_temp = 2131231271;

			public const int weather_today_wind = 2131231272;

			public const int weather_widget = 2131231269;

			public const int wifiSelect = 2131230838;

			/// <summary>
			/// The write_review_* values are write_review_text 2131230891, select_star 2131230893,
			/// title 2131230894, cons 2131230895, pros 2131230896, review 2131230897, cancel
			/// 2131230898 and submit 2131230899. details_ratings_stars fills 2131230892.
			/// </summary>
			public const int write_review_cancel = 2131230898;

			public const int write_review_cons = 2131230895;

			public const int write_review_pros = 2131230896;

			public const int write_review_review = 2131230897;

			public const int write_review_select_star = 2131230893;

			public const int write_review_submit = 2131230899;

			public const int write_review_text = 2131230891;

			public const int write_review_title = 2131230894;

			/// <summary>
			/// zoom_in (2131231184) and zoom_out (2131231185) are separate from map_zoomin and
			/// map_zoomout in the first block.
			/// </summary>
			public const int zoom_in = 2131231184;

			public const int zoom_out = 2131231185;

			/// <summary>
			/// This is the same UpdateIdValues call as in Drawable's static constructor. Each
			/// nested type's static constructor runs independently, so initializing Drawable does
			/// not run this one, and reading Id's constants does not run it either.
			/// </summary>
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			/// <summary>
			/// Private and empty, like Drawable's constructor: it blocks instantiation from outside
			/// and leaves Id usable only through its constants.
			/// </summary>
			private Id()
			{
			}
		}
	}
}
#pragma warning restore 1591
