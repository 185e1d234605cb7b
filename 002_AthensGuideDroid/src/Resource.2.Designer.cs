#pragma warning disable 1591

namespace AthensGuide.Droid {
    
    
    public partial class Resource {

        public class Layout {
            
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
            
            // aapt resource value: 0x7f060000
            public const int athensguidedb = 2131099648;
            
            static Raw() {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Raw() {
            }
        }
        
        public class String {
            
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
