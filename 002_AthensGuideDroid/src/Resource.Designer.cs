#pragma warning disable 1591

namespace AthensGuide.Droid {
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
			global::OsmSharp.Android.UI.Resource.String.library_name = 2131296268;
			global::SQLite.Net.Platform.XamarinAndroid.Resource.String.ApplicationName = 2131296257;
			global::SQLite.Net.Platform.XamarinAndroid.Resource.String.Hello = 2131296256;
		}
		
		public Resource() {
		}
		
		public class Animation {
			
		
			// aapt resource value: 0x7f050009
		
			public const int activity_close_translate = 2131034121;
		
			
		
			// aapt resource value: 0x7f05000a
		
			public const int activity_open_translate = 2131034122;
		
			
		
			// aapt resource value: 0x7f05000b
		
			public const int click_animation = 2131034123;
		
			
		
			// aapt resource value: 0x7f05000c
		
			public const int MainLogoAnimation = 2131034124;
		
			
		
			// aapt resource value: 0x7f05000d
		
			public const int PushLeftOut = 2131034125;
		
			
		
			// aapt resource value: 0x7f05000e
		
			public const int slide_out_left = 2131034126;
		
			
			// aapt resource value: 0x7f050000
			public const int btn_click_animation = 2131034112;
			
			// aapt resource value: 0x7f050001
			public const int fade_in_animation = 2131034113;
			
			// aapt resource value: 0x7f050002
			public const int fade_out_animation = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int filters_in_transition_animation = 2131034115;
			
			// aapt resource value: 0x7f050004
			public const int filters_out_transition_animation = 2131034116;
			
			// aapt resource value: 0x7f050005
			public const int left_out = 2131034117;
			
			// aapt resource value: 0x7f050006
			public const int right_in = 2131034118;
			
			// aapt resource value: 0x7f050007
			public const int zoom_in_animation = 2131034119;
			
			// aapt resource value: 0x7f050008
			public const int zoom_out_animation = 2131034120;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public class Attribute {
			
			// aapt resource value: 0x7f010000
			public const int layoutManager = 2130771968;
			
			// aapt resource value: 0x7f010002
			public const int reverseLayout = 2130771970;
			
			// aapt resource value: 0x7f010001
			public const int spanCount = 2130771969;
			
			// aapt resource value: 0x7f010003
			public const int stackFromEnd = 2130771971;
			
			// aapt resource value: 0x7f010004
			public const int riv_corner_radius = 2130771972;
			
			// aapt resource value: 0x7f010005
			public const int riv_corner_radius_top_left = 2130771973;
			
			// aapt resource value: 0x7f010006
			public const int riv_corner_radius_top_right = 2130771974;
			
			// aapt resource value: 0x7f010007
			public const int riv_corner_radius_bottom_left = 2130771975;
			
			// aapt resource value: 0x7f010008
			public const int riv_corner_radius_bottom_right = 2130771976;
			
			// aapt resource value: 0x7f010009
			public const int riv_border_width = 2130771977;
			
			// aapt resource value: 0x7f01000a
			public const int riv_border_color = 2130771978;
			
			// aapt resource value: 0x7f01000b
			public const int riv_mutate_background = 2130771979;
			
			// aapt resource value: 0x7f01000c
			public const int riv_oval = 2130771980;
			
			// aapt resource value: 0x7f01000d
			public const int riv_tile_mode = 2130771981;
			
			// aapt resource value: 0x7f01000e
			public const int riv_tile_mode_x = 2130771982;
			
			// aapt resource value: 0x7f01000f
			public const int riv_tile_mode_y = 2130771983;
			
			// aapt resource value: 0x7f010010
			public const int bounded_width = 2130771984;
			
			// aapt resource value: 0x7f010011
			public const int bounded_height = 2130771985;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		/// <summary>
		///  Colors
		///  </summary>
		public class Color {
			
			// aapt resource value: 0x7f0a002a
			public const int actionbar_end_useful_info = 2131361834;
			
			// aapt resource value: 0x7f0a002b
			public const int blue = 2131361835;
			
			// aapt resource value: 0x7f0a002c
			public const int customer_favorites_dark_red = 2131361836;
			
			// aapt resource value: 0x7f0a002d
			public const int dark_purple = 2131361837;
			
			// aapt resource value: 0x7f0a002e
			public const int dark_red = 2131361838;
			
			// aapt resource value: 0x7f0a002f
			public const int dark_red_shopping = 2131361839;
			
			// aapt resource value: 0x7f0a0030
			public const int dark_red_shopping_filters = 2131361840;
			
			// aapt resource value: 0x7f0a0031
			public const int filter_text_border_color_useful_info = 2131361841;
			
			// aapt resource value: 0x7f0a0032
			public const int filter_text_color_useful_info = 2131361842;
			
			// aapt resource value: 0x7f0a0033
			public const int filters_desc_blue_light_bg = 2131361843;
			
			// aapt resource value: 0x7f0a0034
			public const int filters_desc_blue_light_text = 2131361844;
			
			// aapt resource value: 0x7f0a0035
			public const int filters_desc_orange_light_bg = 2131361845;
			
			// aapt resource value: 0x7f0a0036
			public const int filters_desc_orange_light_text = 2131361846;
			
			// aapt resource value: 0x7f0a0037
			public const int fltr_title = 2131361847;
			
			// aapt resource value: 0x7f0a0038
			public const int gray_filters_activity_list_bar_seedo_backround = 2131361848;
			
			// aapt resource value: 0x7f0a0039
			public const int gray_shopping = 2131361849;
			
			// aapt resource value: 0x7f0a003a
			public const int hotels_color = 2131361850;
			
			// aapt resource value: 0x7f0a003b
			public const int main_title = 2131361851;
			
			// aapt resource value: 0x7f0a003c
			public const int not_favorite_blue_text = 2131361852;
			
			// aapt resource value: 0x7f0a003d
			public const int orange = 2131361853;
			
			// aapt resource value: 0x7f0a003e
			public const int pink = 2131361854;
			
			// aapt resource value: 0x7f0a003f
			public const int tabs_end_useful_info = 2131361855;
			
			// aapt resource value: 0x7f0a0040
			public const int tabs_light_blue = 2131361856;
			
			// aapt resource value: 0x7f0a0041
			public const int tabs_light_green = 2131361857;
			
			// aapt resource value: 0x7f0a0042
			public const int tabs_light_orange = 2131361858;
			
			// aapt resource value: 0x7f0a0043
			public const int tabs_light_red = 2131361859;
			
			// aapt resource value: 0x7f0a0044
			public const int tabs_light_violet = 2131361860;
			
			// aapt resource value: 0x7f0a0045
			public const int toolbar_search_entertainment = 2131361861;
			
			// aapt resource value: 0x7f0a0046
			public const int toolbar_search_food_fun = 2131361862;
			
			// aapt resource value: 0x7f0a000a
			public const int actionbar_attraction = 2131361802;
			
			// aapt resource value: 0x7f0a000b
			public const int actionbar_event = 2131361803;
			
			// aapt resource value: 0x7f0a000d
			public const int actionbar_favorite = 2131361805;
			
			// aapt resource value: 0x7f0a000c
			public const int actionbar_foodfun = 2131361804;
			
			// aapt resource value: 0x7f0a0009
			public const int actionbar_hotel = 2131361801;
			
			// aapt resource value: 0x7f0a000f
			public const int actionbar_info = 2131361807;
			
			// aapt resource value: 0x7f0a000e
			public const int actionbar_shopping = 2131361806;
			
			// aapt resource value: 0x7f0a0008
			public const int categry_filter_mid = 2131361800;
			
			// aapt resource value: 0x7f0a0007
			public const int categry_filter_top = 2131361799;
			
			// aapt resource value: 0x7f0a0006
			public const int dark_blue = 2131361798;
			
			// aapt resource value: 0x7f0a0023
			public const int details_readmore = 2131361827;
			
			// aapt resource value: 0x7f0a0027
			public const int fall = 2131361831;
			
			// aapt resource value: 0x7f0a0001
			public const int gray = 2131361793;
			
			// aapt resource value: 0x7f0a0025
			public const int greyed_out = 2131361829;
			
			// aapt resource value: 0x7f0a0014
			public const int list_filter_description_entertainment = 2131361812;
			
			// aapt resource value: 0x7f0a0015
			public const int list_filter_description_entertainment_bottom = 2131361813;
			
			// aapt resource value: 0x7f0a0016
			public const int list_filter_description_foodfun = 2131361814;
			
			// aapt resource value: 0x7f0a0017
			public const int list_filter_description_foodfun_bottom = 2131361815;
			
			// aapt resource value: 0x7f0a0010
			public const int list_filter_description_hotel = 2131361808;
			
			// aapt resource value: 0x7f0a0011
			public const int list_filter_description_hotel_bottom = 2131361809;
			
			// aapt resource value: 0x7f0a001a
			public const int list_filter_description_info = 2131361818;
			
			// aapt resource value: 0x7f0a001b
			public const int list_filter_description_info_bottom = 2131361819;
			
			// aapt resource value: 0x7f0a0012
			public const int list_filter_description_seedo = 2131361810;
			
			// aapt resource value: 0x7f0a0013
			public const int list_filter_description_seedo_bottom = 2131361811;
			
			// aapt resource value: 0x7f0a0018
			public const int list_filter_description_shopping = 2131361816;
			
			// aapt resource value: 0x7f0a0019
			public const int list_filter_description_shopping_bottom = 2131361817;
			
			// aapt resource value: 0x7f0a0022
			public const int list_item_title = 2131361826;
			
			// aapt resource value: 0x7f0a0005
			public const int list_tabs_blue = 2131361797;
			
			// aapt resource value: 0x7f0a001e
			public const int searchbar_entertainment = 2131361822;
			
			// aapt resource value: 0x7f0a001f
			public const int searchbar_foodfun = 2131361823;
			
			// aapt resource value: 0x7f0a001c
			public const int searchbar_hotel = 2131361820;
			
			// aapt resource value: 0x7f0a0021
			public const int searchbar_info = 2131361825;
			
			// aapt resource value: 0x7f0a001d
			public const int searchbar_seedo = 2131361821;
			
			// aapt resource value: 0x7f0a0020
			public const int searchbar_shopping = 2131361824;
			
			// aapt resource value: 0x7f0a0029
			public const int spring = 2131361833;
			
			// aapt resource value: 0x7f0a0026
			public const int summer = 2131361830;
			
			// aapt resource value: 0x7f0a0002
			public const int titlebackgroundcolor = 2131361794;
			
			// aapt resource value: 0x7f0a0003
			public const int titlecolor = 2131361795;
			
			// aapt resource value: 0x7f0a0024
			public const int today = 2131361828;
			
			// aapt resource value: 0x7f0a0000
			public const int transparent = 2131361792;
			
			// aapt resource value: 0x7f0a0004
			public const int whitetext = 2131361796;
			
			// aapt resource value: 0x7f0a0028
			public const int winter = 2131361832;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		/// <summary>
		///  Dimensions
		///  </summary>
		public class Dimension {
			
			// aapt resource value: 0x7f07003e
			public const int placeFullImageSize = 2131165246;
			
			// aapt resource value: 0x7f07003f
			public const int SlidingMenuItemHeight = 2131165247;
			
			// aapt resource value: 0x7f070027
			public const int action_bar_arrow_size = 2131165223;
			
			// aapt resource value: 0x7f07002a
			public const int action_bar_firstrow_text_size = 2131165226;
			
			// aapt resource value: 0x7f070026
			public const int action_bar_min_height = 2131165222;
			
			// aapt resource value: 0x7f070028
			public const int action_bar_search_size = 2131165224;
			
			// aapt resource value: 0x7f07002b
			public const int action_bar_secondrow_text_size = 2131165227;
			
			// aapt resource value: 0x7f070029
			public const int action_bar_text_btn_size = 2131165225;
			
			// aapt resource value: 0x7f070024
			public const int bottom_menu_image_size = 2131165220;
			
			// aapt resource value: 0x7f070025
			public const int bottom_menu_text_size = 2131165221;
			
			// aapt resource value: 0x7f070021
			public const int detailsImageText = 2131165217;
			
			// aapt resource value: 0x7f070020
			public const int details_amenities_img_size = 2131165216;
			
			// aapt resource value: 0x7f07001d
			public const int details_browse_button_width = 2131165213;
			
			// aapt resource value: 0x7f070022
			public const int details_contact_image = 2131165218;
			
			// aapt resource value: 0x7f07001c
			public const int details_image_height = 2131165212;
			
			// aapt resource value: 0x7f070023
			public const int details_map_height = 2131165219;
			
			// aapt resource value: 0x7f07001e
			public const int details_small_img = 2131165214;
			
			// aapt resource value: 0x7f07001f
			public const int details_write_review_btn = 2131165215;
			
			// aapt resource value: 0x7f070015
			public const int filters_distance_text = 2131165205;
			
			// aapt resource value: 0x7f070034
			public const int filters_hotel_amea_img = 2131165236;
			
			// aapt resource value: 0x7f070013
			public const int filters_text_size = 2131165203;
			
			// aapt resource value: 0x7f070012
			public const int filters_text_size_filterkind = 2131165202;
			
			// aapt resource value: 0x7f070014
			public const int filters_text_size_small = 2131165204;
			
			// aapt resource value: 0x7f070011
			public const int filters_text_size_title = 2131165201;
			
			// aapt resource value: 0x7f07002d
			public const int item_route_details_checkbox = 2131165229;
			
			// aapt resource value: 0x7f07002f
			public const int item_route_details_descr = 2131165231;
			
			// aapt resource value: 0x7f070031
			public const int item_route_details_header = 2131165233;
			
			// aapt resource value: 0x7f070030
			public const int item_route_details_header_height = 2131165232;
			
			// aapt resource value: 0x7f07002c
			public const int item_route_details_image = 2131165228;
			
			// aapt resource value: 0x7f070033
			public const int item_route_details_show_map_margin = 2131165235;
			
			// aapt resource value: 0x7f070032
			public const int item_route_details_show_map_size = 2131165234;
			
			// aapt resource value: 0x7f07002e
			public const int item_route_details_title = 2131165230;
			
			// aapt resource value: 0x7f070000
			public const int item_touch_helper_max_drag_scroll_per_frame = 2131165184;
			
			// aapt resource value: 0x7f070038
			public const int list_item_distance_text = 2131165240;
			
			// aapt resource value: 0x7f070035
			public const int list_item_img = 2131165237;
			
			// aapt resource value: 0x7f070039
			public const int list_item_recommended_indicator = 2131165241;
			
			// aapt resource value: 0x7f07003a
			public const int list_item_seedo_text = 2131165242;
			
			// aapt resource value: 0x7f070037
			public const int list_item_small_text = 2131165239;
			
			// aapt resource value: 0x7f070036
			public const int list_item_title_text = 2131165238;
			
			// aapt resource value: 0x7f07001b
			public const int login_button_margin = 2131165211;
			
			// aapt resource value: 0x7f07001a
			public const int login_social_img_height = 2131165210;
			
			// aapt resource value: 0x7f070019
			public const int login_social_img_width = 2131165209;
			
			// aapt resource value: 0x7f070001
			public const int main_experience_textsize = 2131165185;
			
			// aapt resource value: 0x7f070003
			public const int main_loginsignup_textsize = 2131165187;
			
			// aapt resource value: 0x7f070005
			public const int main_menu_bottom_img_size = 2131165189;
			
			// aapt resource value: 0x7f070007
			public const int main_menu_date_size = 2131165191;
			
			// aapt resource value: 0x7f070009
			public const int main_menu_splash_bottom_img_size = 2131165193;
			
			// aapt resource value: 0x7f07000c
			public const int main_menu_splash_bullet_size = 2131165196;
			
			// aapt resource value: 0x7f07000e
			public const int main_menu_splash_marginBottom = 2131165198;
			
			// aapt resource value: 0x7f07000d
			public const int main_menu_splash_marginTop = 2131165197;
			
			// aapt resource value: 0x7f07000b
			public const int main_menu_splash_middlerow = 2131165195;
			
			// aapt resource value: 0x7f07000a
			public const int main_menu_splash_text_size = 2131165194;
			
			// aapt resource value: 0x7f070008
			public const int main_menu_splash_top_img_size = 2131165192;
			
			// aapt resource value: 0x7f070006
			public const int main_menu_text_size = 2131165190;
			
			// aapt resource value: 0x7f070004
			public const int main_menu_top_img_size = 2131165188;
			
			// aapt resource value: 0x7f070002
			public const int main_startexploring_textsize = 2131165186;
			
			// aapt resource value: 0x7f07003c
			public const int popup_text_size = 2131165244;
			
			// aapt resource value: 0x7f07003b
			public const int settings_item_text = 2131165243;
			
			// aapt resource value: 0x7f070017
			public const int signup_btn = 2131165207;
			
			// aapt resource value: 0x7f070018
			public const int signup_logo = 2131165208;
			
			// aapt resource value: 0x7f070016
			public const int signup_social_img = 2131165206;
			
			// aapt resource value: 0x7f07003d
			public const int sliding_menu_item_height = 2131165245;
			
			// aapt resource value: 0x7f07000f
			public const int weather_height = 2131165199;
			
			// aapt resource value: 0x7f070010
			public const int weather_today_small_text_size = 2131165200;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
	}
}
#pragma warning restore 1591
