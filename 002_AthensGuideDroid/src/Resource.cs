#pragma warning disable 1591

namespace AthensGuide.Droid
{
	public partial class Resource
	{

		public partial class Drawable
		{

			/// <summary>
			/// Runs once per AppDomain, before the first access to any non-constant static member
			/// of Drawable or the first instance creation. Reading a const field does not trigger
			/// it, because C# copies const values into the caller at compile time.
			/// </summary>
			static Drawable()
			{
				// Xamarin.Android hook that asks the runtime to refresh resource identifier
				// values. Only static fields that are not const can receive new values this way.
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			/// <summary>
			/// Private so the class cannot be instantiated. It serves only as a container for
			/// identifier values.
			/// </summary>
			private Drawable()
			{
			}
		}

		/// <summary>
		/// Maps each on-screen view name to the integer identifier that code passes to calls such
		/// as FindViewById. Every member is a compile-time constant, so any assembly that reads one
		/// keeps the number it was built with. After this table is regenerated, every dependent
		/// assembly must be rebuilt, or it will look up views by stale numbers.
		/// </summary>
		public class Id
		{
			/// <summary>
			/// Members are sorted by name, not by value, and the values are not contiguous in this
			/// order. Never derive one identifier from another by arithmetic.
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
			/// Used as written. It pairs with confRoomSelect, petFriendlySelect and wifiSelect as
			/// amenity selectors on the same filter screen.
			/// </summary>
			public const int ameaSelect = 2131230835;

			public const int amenitiesContainer = 2131230823;

			public const int amenitiesText = 2131230834;

			public const int applyButton = 2131230789;

			public const int areaExpandButton = 2131230776;

			public const int areaTextContainer = 2131230777;

			public const int bottomView = 2131230772;

			public const int bottomViewMain = 2131230839;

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
			/// clamp, mirror and repeat hold adjacent small values, separate from the
			/// screen-specific identifiers. They are ordinary entries and may be passed to lookups
			/// like any other member.
			/// </summary>
			public const int clamp = 2131230721;

			public const int clearButton = 2131230790;

			public const int cluster_count = 2131230737;

			public const int confRoomSelect = 2131230837;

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
			/// Each amenity has separate on and off views rather than one toggled view. Code that
			/// shows one state should hide the other.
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
			/// The numeric suffix does not follow value order: _0 holds the largest value of the
			/// five, and _1 to _4 run upward from 2131230991. Map a distance option to its view
			/// through an explicit table, not by adding an offset to filter_distance_1.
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
			/// The star views one_star through five_star hold consecutive values in star order,
			/// 2131230817 to 2131230821. The names are not sorted by value, so look each one up by
			/// name.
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
			/// Lowest value in the table, 2131230720. It sits apart from the layout views, so do
			/// not treat it as one of them.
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

			/// <summary>
			/// Name kept exactly as generated from the layout. Renaming it here without renaming it
			/// in the layout breaks the link to the view on the next regeneration.
			/// </summary>
			public const int linearLayout3 = 2131231206;

			public const int list_item_event_area = 2131231041;

			public const int list_item_event_area_container = 2131231039;

			public const int list_item_event_date = 2131231037;

			public const int list_item_event_img = 2131231036;

			public const int list_item_event_title = 2131231038;

			public const int list_item_map_select_empty = 2131231095;

			public const int list_item_map_select_filled = 2131231096;

			public const int list_item_map_select_text = 2131231094;

			/// <summary>
			/// The spelling "decription" comes from the layout and must match it. References must
			/// use this exact spelling.
			/// </summary>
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

			public const int mainActivity_container = 2131231161;

			public const int mainActivity_login = 2131231163;

			public const int mainActivity_signup = 2131231164;

			public const int mainActivity_startExploring = 2131231162;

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
			/// The numeric suffixes are part of the names, not values. nearMe500 to nearMe5000,
			/// together with nearMeAuto, hold consecutive identifiers, but the distance each one
			/// stands for is applied elsewhere.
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

			public const int priceFrom = 2131230795;

			public const int priceSlider = 2131230797;

			public const int priceTo = 2131230796;

			public const int ratingText = 2131230822;

			/// <summary>
			/// rating_1 to rating_10 hold consecutive values in rating order, 2131230824 to
			/// 2131230833. rating_10 appears after rating_1 only because the table is sorted by
			/// name.
			/// </summary>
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

			public const int select_language_dialog_item_checkbox = 2131231149;

			public const int select_language_dialog_item_loading_indicator = 2131231148;

			public const int select_language_dialog_item_progress = 2131231150;

			public const int select_language_dialog_item_title = 2131231147;

			public const int select_language_dialog_list = 2131230872;

			public const int select_language_dialog_logo = 2131230871;

			public const int selectedAreasText = 2131230778;

			public const int selectedCategoriesText = 2131230793;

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
			/// The weather views come in icon, temperature and text triples for each forecast day.
			/// Within a triple the values are adjacent but not in name order; for example, text is
			/// the lowest of the three.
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

			public const int write_review_cancel = 2131230898;

			public const int write_review_cons = 2131230895;

			public const int write_review_pros = 2131230896;

			public const int write_review_review = 2131230897;

			public const int write_review_select_star = 2131230893;

			public const int write_review_submit = 2131230899;

			public const int write_review_text = 2131230891;

			public const int write_review_title = 2131230894;

			public const int zoom_in = 2131231184;

			public const int zoom_out = 2131231185;

			/// <summary>
			/// Same as the Drawable static constructor: it runs only when a non-constant static
			/// member of Id is first used. The const fields above are already fixed in callers at
			/// compile time.
			/// </summary>
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			/// <summary>
			/// Prevents instances. Id is only a holder for constants.
			/// </summary>
			private Id()
			{
			}
		}
	}
}
#pragma warning restore 1591
