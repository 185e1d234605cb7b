-- The database the app copies on its first start (Resource.Raw.AthensGuide_DB): the table of each
-- [Table] model and the reference rows that nothing downloads. raw/AthensGuide_DB.db3 is made from
-- this file (README: "The bundled database").

CREATE TABLE "AccessInfo" (
"Id" varchar primary key not null ,
"AccessInfoId" varchar ,
"LanguageCode" varchar ,
"TransportMean" varchar ,
"Distance" varchar ,
"Duration" varchar );
CREATE TABLE "Activity" (
"Id" varchar primary key not null ,
"LanguageCode" varchar ,
"ActivityId" integer ,
"Title" varchar ,
"OtherTitle" varchar ,
"Description" varchar ,
"ShortDescription" varchar ,
"Longitude" varchar ,
"Latitude" varchar ,
"AreaId" integer ,
"MainAreaId" integer ,
"LocationId" varchar ,
"Access" varchar ,
"DrivingDirections" varchar ,
"WalkingDirections" varchar ,
"MainPhotoId" integer ,
"Url" varchar ,
"Phone" varchar ,
"Email" varchar ,
"PriceRange" varchar ,
"DateFrom" varchar ,
"DateTo" varchar ,
"MainCategoryId" integer ,
"SubCategoryId" integer ,
"AddressId" integer ,
"TotalReviews" integer ,
"IsRecommended" integer ,
"Price" float ,
"IsFreeOfCharge" integer );
CREATE TABLE "ActivityActivity" (
"_ActivityId" varchar ,
"ActivityId" integer );
CREATE TABLE "ActivityArea" (
"AreaId" varchar ,
"ActivityId" integer );
CREATE TABLE "ActivityAttraction" (
"AttractionId" integer ,
"SortOrder" integer ,
"ActivityId" integer );
CREATE TABLE "ActivityCategory" (
"CategoryId" varchar ,
"ActivityId" integer );
CREATE TABLE "ActivityCompany" (
"CompanyId" varchar ,
"ActivityId" integer );
CREATE TABLE "ActivityPhoto" (
"PhotoId" varchar ,
"ActivityId" integer );
CREATE TABLE "ActivityTag" (
"TagId" varchar ,
"ActivityId" integer );
CREATE TABLE "Address" (
"Id" integer primary key autoincrement not null ,
"LanguageCode" varchar ,
"ObjectId" integer ,
"ObjectType" integer ,
"Title" varchar ,
"Longtitude" varchar ,
"Latitute" varchar ,
"Street" varchar ,
"Number" varchar ,
"Postal" varchar ,
"AreaId" varchar );
CREATE TABLE "Amenity" (
"Id" varchar primary key not null ,
"LanguageCode" varchar ,
"AmenityId" varchar ,
"Title" varchar );
CREATE TABLE "ApplicationSetting" (
"Id" varchar primary key not null ,
"Description" varchar );
CREATE TABLE "Appuser" (
"Id" varchar primary key not null ,
"Password" varchar ,
"Username" varchar ,
"FirstName" varchar ,
"LastName" varchar ,
"Nickname" varchar ,
"Sex" varchar ,
"BirthDate" varchar ,
"Avatar" varchar ,
"FacebookId" varchar ,
"TwitterId" varchar ,
"GoogleId" varchar ,
"IsActive" integer ,
"SelectedLanguage" varchar ,
"DateSinceLastSynchronize" varchar );
CREATE TABLE "Area" (
"Id" varchar primary key not null ,
"LanguageCode" varchar ,
"AreaId" integer ,
"Title" varchar ,
"SubTitle" varchar ,
"Description" varchar ,
"ShortDescription" varchar ,
"AreaShape" varchar ,
"AccessViaTransportMeans" varchar ,
"DrivingDirections" varchar ,
"WalkingDirections" varchar ,
"MainPhotoId" varchar ,
"IsMainArea" integer ,
"MainAreaId" integer );
CREATE TABLE "AreaPhoto" (
"PhotoId" varchar ,
"AreaId" varchar );
CREATE TABLE "AreaRating" (
"RatingId" varchar ,
"AreaId" varchar );
CREATE TABLE "AreaTag" (
"TagId" varchar ,
"AreaId" varchar );
CREATE TABLE "Attraction" (
"Id" varchar primary key not null ,
"LanguageCode" varchar ,
"AttractionId" integer ,
"Title" varchar ,
"OtherTitle" varchar ,
"Description" varchar ,
"ShortDescription" varchar ,
"Longitude" varchar ,
"Latitude" varchar ,
"LocationId" varchar ,
"MainCategoryId" integer ,
"SubCategoryId" integer ,
"AreaId" integer ,
"MainAreaId" integer ,
"Rating" float ,
"TotalReviews" integer ,
"AddressId" integer ,
"Access" varchar ,
"DrivingDirections" varchar ,
"WalkingDirections" varchar ,
"MainPhotoId" integer ,
"Url" varchar ,
"Phone" varchar ,
"Fax" varchar ,
"Email" varchar ,
"ResponsibleName" varchar ,
"ResponsibleEmail" varchar ,
"Price" float ,
"IsSelected" integer ,
"SelectedOrder" integer ,
"IsRecommended" integer );
CREATE TABLE "AttractionActivity" (
"ActivityId" varchar ,
"AttractionId" integer );
CREATE TABLE "AttractionAttraction" (
"SecondAttractionId" varchar ,
"AttractionId" integer );
CREATE TABLE "AttractionCategory" (
"CategoryId" varchar ,
"AttractionId" integer );
CREATE TABLE "AttractionCompany" (
"CompanyId" varchar ,
"AttractionId" integer );
CREATE TABLE "AttractionExtraCategory" (
"ExtraCategory" varchar ,
"AttractionId" integer );
CREATE TABLE "AttractionHotel" (
"PhotoId" varchar ,
"AttractionId" integer );
CREATE TABLE "AttractionOperatingHour" (
"OperatingHourId" varchar ,
"AttractionId" integer );
CREATE TABLE "AttractionPhoto" (
"PhotoId" integer ,
"AttractionId" integer );
CREATE TABLE "AttractionRating" (
"RatingId" varchar ,
"AttractionId" integer );
CREATE TABLE "AttractionTag" (
"TagId" varchar ,
"AttractionId" integer );
CREATE TABLE "Category" (
"Id" varchar primary key not null ,
"LanguageCode" varchar ,
"CategoryId" integer ,
"Name" varchar ,
"SortOrder" integer );
CREATE TABLE "CategoryFoodFun" (
"Id" varchar primary key not null ,
"LanguageCode" varchar ,
"CategoryId" integer ,
"Name" varchar ,
"SortOrder" integer ,
"BaseCategoryId" integer ,
"SubCategoryId" integer );
CREATE TABLE "Company" (
"Id" varchar primary key not null ,
"LanguageCode" varchar ,
"CompanyId" integer ,
"Title" varchar ,
"CategoryId" integer ,
"SubCategoryId" integer ,
"BaseCategoryId" integer ,
"Price" float ,
"OtherTitle" varchar ,
"Longitude" varchar ,
"Latitude" varchar ,
"MainPhotoId" integer ,
"Rating" float ,
"TotalReviews" integer ,
"Description" varchar ,
"ShortDescription" varchar ,
"ContactPhones" varchar ,
"Url" varchar ,
"Email" varchar ,
"LocationId" varchar ,
"AreaId" integer ,
"MainAreaId" integer ,
"AddressId" integer ,
"IsRecommended" integer ,
"Access" varchar ,
"DrivingDirections" varchar ,
"WalkingDirections" varchar ,
"Vat" varchar ,
"CompanyName" varchar ,
"Doy" varchar ,
"Gemi" varchar ,
"BasicActivity" varchar ,
"Phone" varchar ,
"ResponsibleName" varchar ,
"ResponsibleEmail" varchar ,
"CompanyAddress" varchar ,
"CompanyArea" varchar ,
"CompanyPostal" varchar );
CREATE TABLE "CompanyAddress" (
"AddressId" varchar ,
"CompanyId" integer );
CREATE TABLE "CompanyAmenity" (
"AmenityId" varchar ,
"CompanyId" integer );
CREATE TABLE "CompanyCategory" (
"CategoryId" varchar ,
"CompanyId" integer );
CREATE TABLE "CompanyCoupon" (
"CouponId" varchar ,
"CompanyId" integer );
CREATE TABLE "CompanyExtraCategory" (
"ExtraCategoryId" varchar ,
"CompanyId" integer );
CREATE TABLE "CompanyOperatingHours" (
"OperatingHourId" varchar ,
"CompanyId" integer );
CREATE TABLE "CompanyPhoto" (
"PhotoId" integer ,
"CompanyId" integer );
CREATE TABLE "CompanyProduct" (
"ProductId" varchar ,
"CompanyId" integer );
CREATE TABLE "CompanyRating" (
"RatingId" varchar ,
"CompanyId" integer );
CREATE TABLE "CompanyTag" (
"TagId" varchar ,
"CompanyId" integer );
CREATE TABLE "Coupons" (
"Barcode" varchar primary key not null ,
"UserId" varchar ,
"Title" varchar ,
"HotelId" integer ,
"PhotoId" integer ,
"RelatedCompanyId" integer ,
"ValidFrom" varchar ,
"ValidUntil" varchar ,
"RedemptionDate" varchar ,
"LanguageCode" varchar ,
"CouponId" varchar ,
"OfferCategoryId" varchar ,
"Description" varchar ,
"Value" varchar ,
"Discount" varchar ,
"InitialNumber" integer ,
"NumberPerDay" integer ,
"NumberPerUser" integer ,
"CouponNumberAfterAllocations" integer ,
"CouponPersonNumber" integer ,
"IsActive" integer );
CREATE TABLE "Event" (
"Id" varchar primary key not null ,
"LanguageCode" varchar ,
"EventId" integer ,
"Title" varchar ,
"OtherTitle" varchar ,
"Description" varchar ,
"ShortDescription" varchar ,
"AddressId" integer ,
"AreaId" integer ,
"MainAreaId" integer ,
"MainCategoryId" integer ,
"SubCategoryId" integer ,
"Longitude" varchar ,
"Latitude" varchar ,
"Rating" float ,
"TotalReviews" integer ,
"LocationId" integer ,
"LocationName" varchar ,
"MinPrice" float ,
"Access" varchar ,
"DrivingDirections" varchar ,
"WalkingDirections" varchar ,
"MainPhotoId" integer ,
"Url" varchar ,
"Phone" varchar ,
"Fax" varchar ,
"Email" varchar ,
"ResponsibleName" varchar ,
"ResponsibleEmail" varchar ,
"PriceRange" varchar ,
"DateFrom" varchar ,
"DateTo" varchar ,
"IsRecommended" integer ,
"PointId" varchar ,
"PointType" varchar ,
"IsFreeOfCharge" integer );
CREATE TABLE "EventCategory" (
"CategoryId" varchar ,
"EventId" integer );
CREATE TABLE "EventExtraCategory" (
"ExtraCategoryId" varchar ,
"EventId" integer );
CREATE TABLE "EventPhoto" (
"PhotoId" integer ,
"EventId" integer );
CREATE TABLE "EventTag" (
"TagId" varchar ,
"EventId" integer );
CREATE TABLE "Favourite" (
"Id" varchar primary key not null ,
"UserId" varchar ,
"ObjectId" integer ,
"ObjectType" integer );
CREATE TABLE "Filter" (
"Id" varchar primary key not null ,
"Distance" integer ,
"Areas" varchar ,
"IsHotelSet" integer ,
"HotelSearchText" varchar ,
"HotelDistance" integer ,
"HotelAreas" varchar ,
"HotelCategories" varchar ,
"HotelRating" integer ,
"HotelMinPrice" float ,
"HotelMaxPrice" float ,
"HotelAmea" integer ,
"HotelPetFriendly" integer ,
"HotelConferenceRoom" integer ,
"HotelWifi" integer ,
"IsSeeDoSet" integer ,
"SeeDoDistance" integer ,
"SeeDoAreas" varchar ,
"SeeDoCategories" varchar ,
"SeeDoActivityCategories" varchar ,
"IsEventSet" integer ,
"EventSearchText" varchar ,
"EventDistance" integer ,
"EventAreas" varchar ,
"EventKinds" varchar ,
"EventFromDate" varchar ,
"EventToDate" varchar ,
"IsFoodFunSet" integer ,
"FoodFunDistance" integer ,
"FoodFunAreas" varchar ,
"FoodFunSubCategories" varchar ,
"FoodFunMinPrice" float ,
"FoodFunMaxPrice" float ,
"IsShoppingSet" integer ,
"ShoppingDistance" integer ,
"ShoppingAreas" varchar ,
"ShoppingSubCategories" varchar ,
"IsUsefulInfoSet" integer ,
"UsefulInfoDistance" integer ,
"UsefulInfoAreas" varchar ,
"UsefulInfoCompanyCategories" varchar ,
"UsefulInfoAttractionCategories" varchar ,
"IsEntertainmentSet" integer ,
"EntertainmentDistance" integer ,
"EntertainmentAreas" varchar ,
"EntertainmentEventCats" varchar ,
"EntertainmentCompanyCats" varchar ,
"EntertainmentActivityCats" varchar ,
"EntertainmentPriceMin" float ,
"EntertainmentPriceMax" float ,
"EntertainmentIsFreeSignal" integer ,
"LanguageCode" varchar );
CREATE TABLE "FlightInfo" (
"FlightNb" varchar primary key not null ,
"FlightDeparture" varchar ,
"FlightArrival" varchar ,
"OriginAirport" varchar ,
"DestinationAirport" varchar ,
"AirlineCode" varchar ,
"Airline" varchar ,
"FlightStops" integer );
CREATE TABLE "Hotel" (
"Id" varchar primary key not null ,
"HotelId" integer ,
"LanguageCode" varchar ,
"Title" varchar ,
"ShortDescription" varchar ,
"Description" varchar ,
"Longitude" varchar ,
"Latitude" varchar ,
"MainCategoryId" integer ,
"SubCategoryId" integer ,
"LocationId" integer ,
"Reputation" float ,
"Stars" integer ,
"Price" float ,
"AreaId" integer ,
"MainAreaId" integer ,
"BookingUrl" varchar ,
"ContactPerson" varchar ,
"TotalReviews" integer ,
"HasCoupons" integer ,
"AddressId" integer ,
"AccessDirections" varchar ,
"CheckInTime" varchar ,
"CheckOutTime" varchar ,
"MainPhotoId" integer ,
"Url" varchar ,
"Phone" varchar ,
"Fax" varchar ,
"Email" varchar ,
"ResponsiblePerson" varchar ,
"IsRecommended" integer ,
"AmenityIds" varchar ,
"CompanyId" integer );
CREATE TABLE "HotelAffiliateCompany" (
"CompanyId" varchar ,
"HotelId" integer );
CREATE TABLE "HotelAssignedImage" (
"LanguageCode" varchar );
CREATE TABLE "HotelCoupon" (
"CouponId" varchar ,
"HotelId" integer );
CREATE TABLE "HotelOperatingHour" (
"OperatingHourId" varchar ,
"HotelId" integer );
CREATE TABLE "HotelPhoto" (
"PhotoId" integer ,
"HotelId" integer );
CREATE TABLE "HotelRating" (
"RatingId" varchar ,
"HotelId" integer );
CREATE TABLE "HotelRoom" (
"RoomId" varchar ,
"HotelId" integer );
CREATE TABLE "HotelTag" (
"TagId" varchar ,
"HotelId" integer );
CREATE TABLE "Itinerary" (
"Id" varchar primary key not null ,
"LanguageCode" varchar ,
"ItineraryId" varchar ,
"Title" varchar ,
"OtherTitle" varchar ,
"Description" varchar ,
"ShortDescription" varchar ,
"Distance" varchar ,
"Duration" varchar ,
"MapFile" varchar ,
"MainPhotoId" varchar ,
"AreaId" varchar );
CREATE TABLE "ItineraryCategory" (
"CategoryId" varchar ,
"ItineraryId" varchar );
CREATE TABLE "ItineraryPhoto" (
"PhotoId" varchar ,
"ItineraryId" varchar );
CREATE TABLE "ItineraryPoint" (
"Id" varchar primary key not null ,
"PointId" varchar ,
"ItinerarydayId" varchar ,
"PointOrder" integer ,
"PointType" varchar );
CREATE TABLE "ItineraryPointsList" (
"ItineraryId" varchar ,
"ItineraryPointId" varchar );
CREATE TABLE "ItineraryRating" (
"RatingId" varchar ,
"ItineraryId" varchar );
CREATE TABLE "ItineraryTag" (
"TagId" varchar ,
"ItineraryId" varchar );
CREATE TABLE "Itineraryday" (
"Id" varchar primary key not null ,
"LanguageCode" varchar ,
"ItinerarydayId" varchar ,
"DayOrder" integer ,
"ItineraryId" varchar ,
"Notes" varchar );
CREATE TABLE "Language" (
"Id" integer primary key not null ,
"LanguageId" integer ,
"LanguageCode" varchar ,
"LanguageName" varchar ,
"IsSelected" integer ,
"IsDownloaded" integer );
CREATE TABLE "MapTypeFilters" (
"Id" varchar primary key not null ,
"ShowHotels" integer ,
"ShowSeeDo" integer ,
"ShowEvents" integer ,
"ShowFoodFun" integer ,
"ShowShopping" integer ,
"ShowUseFul" integer ,
"ShowActivites" integer );
CREATE TABLE "OperatingHour" (
"Id" varchar primary key not null ,
"Day" integer ,
"HourFrom" varchar ,
"HourTo" varchar );
CREATE TABLE "Photo" (
"Id" integer primary key autoincrement not null ,
"ObjectId" integer ,
"ObjectType" integer ,
"LanguageCode" varchar ,
"SortOrder" integer ,
"ImageName" varchar ,
"ImagePath" varchar ,
"ImageText" varchar ,
"ImageSource" varchar ,
"Copyright" varchar );
CREATE TABLE "Product" (
"Id" varchar primary key not null ,
"LanguageCode" varchar ,
"ProductId" varchar ,
"Title" varchar ,
"MainPhotoId" varchar ,
"ShortDescription" varchar ,
"Description" varchar ,
"ViewOrder" varchar ,
"PriceRange" varchar ,
"HasCoupon" varchar ,
"CompanyId" varchar );
CREATE TABLE "ProductCategory" (
"Id" varchar primary key not null ,
"LanguageCode" varchar ,
"ProductCategoryId" varchar ,
"Title" varchar );
CREATE TABLE "Rating" (
"Id" varchar primary key not null ,
"LanguageCode" varchar ,
"RatingId" varchar ,
"RatingText" varchar ,
"RatingValue" integer ,
"PointType" varchar ,
"PointId" varchar );
CREATE TABLE "Review" (
"Id" integer primary key autoincrement not null ,
"ReviewId" integer ,
"Rating" float ,
"Title" varchar ,
"Cons" varchar ,
"Pros" varchar ,
"ReviewText" varchar ,
"TravelMonth" integer ,
"TravelYear" integer ,
"UserId" integer ,
"UserName" varchar ,
"PointId" integer ,
"PointType" integer ,
"IsSynced" integer );
CREATE TABLE "Room" (
"Id" varchar primary key not null ,
"LanguageCode" varchar ,
"RoomId" varchar ,
"Title" varchar ,
"Description" varchar );
CREATE TABLE "Route" (
"Id" integer primary key not null ,
"UserId" varchar ,
"IsPublic" integer ,
"Title" varchar ,
"Description" varchar ,
"MainPhotoId" integer );
CREATE TABLE "RouteStop" (
"Id" integer primary key autoincrement not null ,
"RouteId" integer ,
"SortOrder" integer ,
"Name" varchar ,
"Latitude" varchar ,
"Longitude" varchar ,
"RelatedAttractionId" integer ,
"RelatedBusinessId" integer ,
"MainPhotoId" integer ,
"SegmentWaypoints" varchar ,
"Visited" integer ,
"Distance" integer ,
"Duration" integer ,
"TravelMode" varchar ,
"Polyline" varchar ,
"LanguageCode" varchar ,
"IsActivity" integer ,
"ActId" integer ,
"DayId" integer ,
"Day" integer ,
"DayNight" varchar ,
"Hour" integer ,
"Minute" integer );
CREATE TABLE "SubCategory" (
"Id" varchar primary key not null ,
"Name" varchar ,
"LanguageCode" varchar ,
"SubCategoryId" integer ,
"SortOrder" integer ,
"CategoryId" integer );
CREATE TABLE "Tag" (
"Id" varchar primary key not null ,
"Title" varchar );
CREATE TABLE "Trip" (
"Id" integer primary key not null ,
"UserId" varchar ,
"Origin" varchar ,
"ArrivalDate" varchar ,
"Duration" integer ,
"DateTo" varchar ,
"OriginLat" varchar ,
"OriginLong" varchar ,
"FlightInfo" varchar );
CREATE TABLE "TripActivity" (
"TripId" integer ,
"Date" varchar ,
"SortOrder" integer );
CREATE TABLE "TripDayAtt" (
"TripDayId" integer ,
"LanguageCode" varchar ,
"SortOrder" integer );
CREATE TABLE "TripHotel" (
"HotelId" varchar ,
"TripId" varchar );
CREATE TABLE "TripTripDay" (
"TripDaysId" varchar ,
"TripId" varchar );
CREATE TABLE "Tripday" (
"Id" integer primary key not null ,
"TripId" integer ,
"DayOrder" integer ,
"Notes" varchar ,
"StayHotel" integer );
CREATE TABLE "TripdayPlan" (
"Id" integer primary key not null ,
"TripDayId" integer ,
"Order" integer ,
"ObjectId" varchar ,
"TourismObjectId" integer ,
"ObjectType" integer ,
"Title" varchar ,
"Duraction" integer ,
"Distance" integer ,
"TravelMode" varchar ,
"Polyline" varchar ,
"SegmentWaypoints" varchar );
CREATE TABLE "WeatherDay" (
"WeatherDayId" integer primary key not null ,
"WeatherId" integer ,
"TemperatureMin" float ,
"TemperatureMax" float ,
"Description" varchar ,
"Humidity" integer ,
"Pressure" integer ,
"WindSpeed" float ,
"WindDegree" float ,
"Cloudiness" float );

-- Languages the app offers; content for each is downloaded when the user picks it.
INSERT INTO "Language" ("Id", "LanguageId", "LanguageCode", "LanguageName", "IsSelected", "IsDownloaded") VALUES (1, 50, 'en', 'English', 0, 0);
INSERT INTO "Language" ("Id", "LanguageId", "LanguageCode", "LanguageName", "IsSelected", "IsDownloaded") VALUES (2, 69, 'el', 'Ελληνικά', 0, 0);
-- Main categories (Constants.CategoryIds).
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('en-170', 'en', 170, 'Hotels', 1);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('el-170', 'el', 170, 'Ξενοδοχεία', 1);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('en-6', 'en', 6, 'Attractions', 2);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('el-6', 'el', 6, 'Αξιοθέατα', 2);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('en-32', 'en', 32, 'Events', 3);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('el-32', 'el', 32, 'Εκδηλώσεις', 3);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('en-35', 'en', 35, 'Products', 4);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('el-35', 'el', 35, 'Προϊόντα', 4);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('en-39', 'en', 39, 'Points of interest', 5);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('el-39', 'el', 39, 'Σημεία ενδιαφέροντος', 5);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('en-26', 'en', 26, 'Routes', 6);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('el-26', 'el', 26, 'Διαδρομές', 6);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('en-21', 'en', 21, 'Activities', 7);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('el-21', 'el', 21, 'Δραστηριότητες', 7);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('en-9', 'en', 9, 'Businesses', 8);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('el-9', 'el', 9, 'Επιχειρήσεις', 8);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('en-0', 'en', 0, 'Emergencies', 9);
INSERT INTO "Category" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder") VALUES ('el-0', 'el', 0, 'Έκτακτη ανάγκη', 9);
-- Subcategories of the standard categories (attractions, activities, events, points of interest).
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-601', 'Museums', 'en', 601, 1, 6);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-601', 'Μουσεία', 'el', 601, 1, 6);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-602', 'Archaeological sites', 'en', 602, 2, 6);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-602', 'Αρχαιολογικοί χώροι', 'el', 602, 2, 6);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-603', 'Monuments', 'en', 603, 3, 6);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-603', 'Μνημεία', 'el', 603, 3, 6);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-61', 'Sports', 'en', 61, 1, 21);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-61', 'Αθλήματα', 'el', 61, 1, 21);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-178', 'Outdoors', 'en', 178, 2, 21);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-178', 'Υπαίθριες δραστηριότητες', 'el', 178, 2, 21);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-24', 'Tours', 'en', 24, 3, 21);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-24', 'Περιηγήσεις', 'el', 24, 3, 21);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-321', 'Concerts', 'en', 321, 1, 32);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-321', 'Συναυλίες', 'el', 321, 1, 32);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-322', 'Theatre', 'en', 322, 2, 32);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-322', 'Θέατρο', 'el', 322, 2, 32);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-323', 'Exhibitions', 'en', 323, 3, 32);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-323', 'Εκθέσεις', 'el', 323, 3, 32);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-68', 'Hospitals', 'en', 68, 1, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-68', 'Νοσοκομεία', 'el', 68, 1, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-74', 'Pharmacies', 'en', 74, 2, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-74', 'Φαρμακεία', 'el', 74, 2, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-72', 'Police', 'en', 72, 3, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-72', 'Αστυνομία', 'el', 72, 3, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-71', 'Embassies', 'en', 71, 4, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-71', 'Πρεσβείες', 'el', 71, 4, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-66', 'Metro stations', 'en', 66, 5, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-66', 'Σταθμοί μετρό', 'el', 66, 5, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-67', 'Bus stations', 'en', 67, 6, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-67', 'Σταθμοί λεωφορείων', 'el', 67, 6, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-69', 'Taxi ranks', 'en', 69, 7, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-69', 'Πιάτσες ταξί', 'el', 69, 7, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-70', 'Ports', 'en', 70, 8, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-70', 'Λιμάνια', 'el', 70, 8, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-73', 'Airport', 'en', 73, 9, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-73', 'Αεροδρόμιο', 'el', 73, 9, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-75', 'Parking', 'en', 75, 10, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-75', 'Στάθμευση', 'el', 75, 10, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-86', 'Tourist information', 'en', 86, 11, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-86', 'Τουριστικές πληροφορίες', 'el', 86, 11, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-87', 'Post offices', 'en', 87, 12, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-87', 'Ταχυδρομεία', 'el', 87, 12, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('en-172', 'Cash machines', 'en', 172, 13, 39);
INSERT INTO "SubCategory" ("Id", "Name", "LanguageCode", "SubCategoryId", "SortOrder", "CategoryId") VALUES ('el-172', 'ΑΤΜ', 'el', 172, 13, 39);
-- Business categories: base categories (BaseCategoryId 0) and their subcategories (SubCategoryId 0).
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-10', 'en', 10, 'Food', 1, 0, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-10', 'el', 10, 'Φαγητό', 1, 0, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-11', 'en', 11, 'Coffee', 2, 0, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-11', 'el', 11, 'Καφές', 2, 0, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-12', 'en', 12, 'Fun', 3, 0, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-12', 'el', 12, 'Διασκέδαση', 3, 0, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-20', 'en', 20, 'Shopping', 4, 0, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-20', 'el', 20, 'Αγορές', 4, 0, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-13', 'en', 13, 'Services', 5, 0, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-13', 'el', 13, 'Υπηρεσίες', 5, 0, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-15', 'en', 15, 'Music venues', 6, 0, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-15', 'el', 15, 'Μουσικές σκηνές', 6, 0, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-31', 'en', 31, 'Cinemas', 7, 0, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-31', 'el', 31, 'Κινηματογράφοι', 7, 0, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-101', 'en', 101, 'Greek cuisine', 1, 10, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-101', 'el', 101, 'Ελληνική κουζίνα', 1, 10, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-102', 'en', 102, 'Seafood', 2, 10, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-102', 'el', 102, 'Θαλασσινά', 2, 10, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-111', 'en', 111, 'Cafés', 1, 11, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-111', 'el', 111, 'Καφέ', 1, 11, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-112', 'en', 112, 'Patisseries', 2, 11, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-112', 'el', 112, 'Ζαχαροπλαστεία', 2, 11, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-121', 'en', 121, 'Bars', 1, 12, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-121', 'el', 121, 'Μπαρ', 1, 12, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-122', 'en', 122, 'Clubs', 2, 12, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-122', 'el', 122, 'Κλαμπ', 2, 12, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-201', 'en', 201, 'Fashion', 1, 20, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-201', 'el', 201, 'Μόδα', 1, 20, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-202', 'en', 202, 'Souvenirs', 2, 20, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-202', 'el', 202, 'Σουβενίρ', 2, 20, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-131', 'en', 131, 'Banks', 1, 13, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-131', 'el', 131, 'Τράπεζες', 1, 13, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-132', 'en', 132, 'Car rental', 2, 13, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-132', 'el', 132, 'Ενοικίαση αυτοκινήτων', 2, 13, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-151', 'en', 151, 'Live music', 1, 15, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-151', 'el', 151, 'Ζωντανή μουσική', 1, 15, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('en-311', 'en', 311, 'Open-air cinemas', 1, 31, 0);
INSERT INTO "CategoryFoodFun" ("Id", "LanguageCode", "CategoryId", "Name", "SortOrder", "BaseCategoryId", "SubCategoryId") VALUES ('el-311', 'el', 311, 'Θερινά σινεμά', 1, 31, 0);
-- Hotel amenities (Constants.Amenity).
INSERT INTO "Amenity" ("Id", "LanguageCode", "AmenityId", "Title") VALUES ('en-23', 'en', '23', 'Conference room');
INSERT INTO "Amenity" ("Id", "LanguageCode", "AmenityId", "Title") VALUES ('el-23', 'el', '23', 'Αίθουσα συνεδριάσεων');
INSERT INTO "Amenity" ("Id", "LanguageCode", "AmenityId", "Title") VALUES ('en-25', 'en', '25', 'Disabled facilities');
INSERT INTO "Amenity" ("Id", "LanguageCode", "AmenityId", "Title") VALUES ('el-25', 'el', '25', 'Διευκολύνσεις ΑμεΑ');
INSERT INTO "Amenity" ("Id", "LanguageCode", "AmenityId", "Title") VALUES ('en-55', 'en', '55', 'Pet friendly');
INSERT INTO "Amenity" ("Id", "LanguageCode", "AmenityId", "Title") VALUES ('el-55', 'el', '55', 'Φιλικό για κατοικίδια');
INSERT INTO "Amenity" ("Id", "LanguageCode", "AmenityId", "Title") VALUES ('en-157', 'en', '157', 'Wi-Fi');
INSERT INTO "Amenity" ("Id", "LanguageCode", "AmenityId", "Title") VALUES ('el-157', 'el', '157', 'Wi-Fi');
