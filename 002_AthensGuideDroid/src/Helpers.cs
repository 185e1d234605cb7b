/*
 * Static Android helpers used across the app's screens. SetLocale reads the stored language
 * (seeding it from the system locale when none is stored) and applies it to resources. BlockUi,
 * BlockUiFull and UnBlockUi share static dialog fields, so one call shows a blocking dialog and
 * another dismisses it. Formatting helpers turn durations, distances, ratings and long text into
 * display strings. The image helpers download photos and thumbnails into app files, record them as
 * Photo rows, and decode them, or bundled drawables, into bitmaps scaled down for display.
 */
using System;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using AthensGuide.Services;
using Java.IO;
using Java.Util;
using Environment = System.Environment;
using Locale = Java.Util.Locale;
using Constants = AthensGuide.Droid.Data.Constants;

namespace AthensGuide.Droid
{
	public class Helpers
	{
		/// <summary>
		/// -1 marks density as not yet read; ToDp fills it from the application context on its
		/// first call.
		/// </summary>
		private static float _density = -1f;
		/// <summary>
		/// Holds at most one progress dialog: BlockUi returns early while it is set, and UnBlockUi
		/// clears it.
		/// </summary>
		private static ProgressDialog _progressDialog;
		private static Dialog _dialog;

		/// <summary>
		/// Looks up the selected language in the database; if none is stored, it seeds a default
		/// and reads it again. The language is then set on DataManager, the Java default locale and
		/// this context's resource configuration, so string resources resolve in that language.
		/// </summary>
		public static void SetLocale(Context context)
		{
			Language selectedLanguage;
			using (var db = SqlConnection.GetDatabase())
			{
				selectedLanguage = db.GetLanguageSelected();

				if (selectedLanguage == null)
				{
					string systemLanguage = Resources.System.Configuration.Locale.Language;
					// A system language starting with "el" gives "el"; anything else, such as
					// "fr", gives "en".
					db.SetDefaultLanguage(systemLanguage.StartsWith("el") ? "el" : "en");
					selectedLanguage = db.GetLanguageSelected();
				}
			}
			DataManager.Instance.SelectedLanguage = selectedLanguage;

			var locale = new Locale(selectedLanguage.LanguageCode);
			Locale.Default = locale;
			var config = new Configuration { Locale = locale };
			context.Resources.UpdateConfiguration(config, context.Resources.DisplayMetrics);
		}

		public static bool IsOnline(Context context, string toastMessage = null)
		{
			try
			{
				var connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
				var networkInfo = connectivityManager.ActiveNetworkInfo;
				// ActiveNetworkInfo is null when no network is active, so that counts as offline.
				// The toast appears only when offline and a message was given.
				var isOnline = networkInfo != null && networkInfo.IsConnected;
				if (!isOnline && !string.IsNullOrEmpty(toastMessage))
					Toast.MakeText(context, toastMessage, ToastLength.Short).Show();
				return isOnline;
			}
			catch (Exception e)
			{
				// Any exception is logged and reported as offline.
				Log.Error("IsOnline", e.Message);
				return false;
			}
		}

		public static void ReorderActivityToFront(Context context, Type activityType)
		{
			var mainActivityIntent = new Intent(context, activityType);
			// ReorderToFront brings an already running instance of the activity to the top of the
			// task instead of stacking a new one.
			mainActivityIntent.SetFlags(ActivityFlags.ReorderToFront);
			context.StartActivity(mainActivityIntent);
		}

		public static void ShowError(Context context, string message)
		{
			var alertDialog = new AlertDialog.Builder(context)
				.SetTitle(context.GetString(Resource.String.error))
				.SetMessage(message)
				.SetPositiveButton(context.GetString(Resource.String.ok), (sender, args) => { })
				.Create();
			alertDialog.Show();
		}

		public static void BlockUi(Context context, string message = null)
		{
			// Calls made while a dialog is already showing are ignored, so the first message
			// stays.
			if (_progressDialog != null)
				return;

			if (string.IsNullOrEmpty(message))
				message = "";

			_progressDialog = new ProgressDialog(context);
			_progressDialog.SetCancelable(false);
			_progressDialog.SetCanceledOnTouchOutside(false);
			_progressDialog.Indeterminate = true;
			_progressDialog.SetMessage(message);
			_progressDialog.Show();
		}

		public static void BlockUiFull(Context context, int imgResourceId)
		{
			// The full-screen translucent dialog shows one image centred on a grey background. The
			// user cannot cancel it, so only UnBlockUi removes it.
			_dialog = new Dialog(context, Android.Resource.Style.ThemeTranslucentNoTitleBarFullscreen);
			_dialog.SetCancelable(false);
			_dialog.SetCanceledOnTouchOutside(false);
			var layout = new LinearLayout(context);
			layout.SetGravity(GravityFlags.Center);
			var imageview = new ImageView(context);
			imageview.SetBackgroundResource(imgResourceId);
			layout.AddView(imageview);
			layout.SetBackgroundColor(Color.ParseColor("#dadada"));

			_dialog.SetContentView(layout);
			_dialog.Show();
		}

		/// <summary>
		/// Dismisses and releases whichever blocking dialogs exist and resets the fields so the
		/// next BlockUi call shows again. It does nothing when none is shown.
		/// </summary>
		public static void UnBlockUi()
		{
			if (_progressDialog != null)
			{
				_progressDialog.Dismiss();
				_progressDialog.Dispose();
				_progressDialog = null;
			}
			if (_dialog != null)
			{
				_dialog.Dismiss();
				_dialog.Dispose();
				_dialog = null;
			}
		}

		/// <summary>
		/// Multiplies by display density and truncates. For example, 10 at density 2.0 gives 20,
		/// and 3 at 1.5 gives 4 (4.5 cut to 4).
		/// </summary>
		public static int ToDp(int px)
		{
			if (_density < 0)
				_density = Application.Context.Resources.DisplayMetrics.Density;

			return (int)(px * _density);
		}

		/// <summary>
		/// Each helper's result decides visibility. A null filter set or an empty filter for the
		/// point type hides the indicator; otherwise it is shown. A point type with no case leaves
		/// show false, so the indicator is visible.
		/// </summary>
		public static void UpdateIndicator(AthensGuide.Business.Models.Filter filters, Constants.PointType pointType, View indicator, GeneralCategory category = null, System.Collections.Generic.List<int> subCategories = null)
		{
			bool show = false;
			switch (pointType)
			{
				case Constants.PointType.FoodFun: show = filters == null || HelperFunctions.IsFoodFunCategoryEmpty(subCategories, filters); break;
				case Constants.PointType.SeeDoAttraction: show = filters == null || HelperFunctions.IsSeeDoEmpty(filters, false); break;
				case Constants.PointType.SeeDoActivity: show = filters == null || HelperFunctions.IsSeeDoEmpty(filters, true); break;
				case Constants.PointType.UsefulInfoAttraction: show = filters == null || HelperFunctions.IsUsefulInfoCategoryEmpty(category, filters); break;
				case Constants.PointType.UsefulInfoCompany: show = filters == null || HelperFunctions.IsUsefulInfoCategoryEmpty(category, filters); break;
				case Constants.PointType.EntertainmentCompany: show = filters == null || HelperFunctions.IsEntertainmentCategoryEmpty(category, filters); break;
				case Constants.PointType.EntertainmentActivity: show = filters == null || HelperFunctions.IsEntertainmentCategoryEmpty(category, filters); break;
				case Constants.PointType.EntertainmentEvent: show = filters == null || HelperFunctions.IsEventFiltersEmpty(filters); break;
			}
			indicator.Visibility = show ? ViewStates.Gone : ViewStates.Visible;
		}

		public static bool ShouldUseCityCenter(Location location)
		{
			if (location == null)
				return true;

			// Invariant culture keeps '.' as the decimal separator whatever the current locale, so
			// the string coordinates stay in one format. A null location, or one more than 50
			// DistanceTo units from the centre, returns true.
			string location1Lat = location.Latitude.ToString(CultureInfo.InvariantCulture);
			string location1Lng = location.Longitude.ToString(CultureInfo.InvariantCulture);
			return HelperFunctions.DistanceTo(location1Lat, location1Lng, Constants.CityCenterLatitude, Constants.CityCenterLongitude) > 50;
		}

		public static Color GetColorFromResource(Context context, int resourceId)
		{
			// Context.GetColor exists from API 23; older versions go through Resources.GetColor.
			if ((int)Build.VERSION.SdkInt >= 23)
				return new Color(context.GetColor(resourceId));
			else
				return new Color(context.Resources.GetColor(resourceId));
		}

		/// <summary>
		/// Splits seconds into hours and minutes and drops leftover seconds. For example, 3725
		/// gives hours 1 and minutes (125 / 60) = 2, formatted with the single-hour and
		/// multiple-minute strings. 59 gives 0 minutes, which uses the multiple format; the single
		/// format is used only for exactly 1.
		/// </summary>
		public static string DurationToString(int duration, Context context)
		{
			string res;
			if (duration >= 60 * 60)
			{
				var hours = duration / (60 * 60);
				var minutes = (duration % (60 * 60)) / 60;

				var hoursStr = hours == 1 ? string.Format(context.GetString(Resource.String.hour_format_single), hours) : string.Format(context.GetString(Resource.String.hour_format_multiple), hours);
				var minutesStr = minutes == 1 ? string.Format(context.GetString(Resource.String.mins_format_single), minutes) : string.Format(context.GetString(Resource.String.mins_format_multiple), minutes);

				res = string.Format("{0}, {1}", hoursStr, minutesStr);
			}
			else
			{
				var minutes = duration / 60;

				res = minutes == 1 ? string.Format(context.GetString(Resource.String.mins_format_single), minutes) : string.Format(context.GetString(Resource.String.mins_format_multiple), minutes);
			}
			return res;
		}

		public static string DistanceToString(int distance, Context context)
		{
			string res;
			if (distance >= 1000)
			{
				// For example, 2350 passes 2 and 350 to km_format; values below 1000 go unchanged
				// to meters_format.
				res = string.Format(context.GetString(Resource.String.km_format), distance / 1000, (distance % 1000));
			}
			else
			{
				res = string.Format(context.GetString(Resource.String.meters_format), distance);
			}
			return res;
		}

		/// <summary>
		/// Bounds are tested in ascending order, so the first one above the score wins. 6.9 gives
		/// veryGood, 8.5 gives amazing (not below 8.5 but below 9), and 9.5 or more gives
		/// mindBlowing.
		/// </summary>
		public static int GetRatingDescriptionResource(float repupation)
		{
			if (repupation < 6)
				return Resource.String.repupation_good;
			if (repupation < 7)
				return Resource.String.repupation_veryGood;
			if (repupation < 8)
				return Resource.String.repupation_excellent;
			if (repupation < 8.5)
				return Resource.String.repupation_wonderful;
			if (repupation < 9)
				return Resource.String.repupation_amazing;
			if (repupation < 9.5)
				return Resource.String.repupation_fantastic;
			return Resource.String.repupation_mindBlowing;
		}

		/// <summary>
		/// Text shorter than 263 characters is returned as is. Longer text is cut at the first
		/// space at or after index 263, a trailing comma is dropped and "..." added. For example, a
		/// space at index 270 keeps 270 characters. With no space from there on, the whole text
		/// comes back.
		/// </summary>
		public static string ElipsizeText(string text)
		{
			var length = 263;
			if (text.Length < length)
				return text;

			var postion = text.IndexOf(" ", length);
			if (postion >= 0)
			{
				var result = text.Substring(0, postion);
				if (result[result.Length - 1] == ',')
					result = result.Substring(0, result.Length - 1);

				return result + "...";
			}
			return text;
		}

		/// <summary>
		/// Changes only a word-final 'σ' to 'ς', with space and comma as separators; letter case is
		/// otherwise left as given.
		/// </summary>
		public static string GreekTextToLower(string text)
		{
			var split = text.Split(new[] { ' ', ',' });
			for (var i = 0; i < split.Length; i++)
			{
				// Each word ending in 'σ' gets final 'ς'; Replace acts on every occurrence of that
				// word in the text. An empty word (from adjacent separators) is skipped.
				if (split[i].LastOrDefault() == 'σ')
				{
					var oldWord = split[i];
					split[i] = oldWord.Remove(oldWord.Length - 1, 1) + 'ς';
					text = text.Replace(oldWord, split[i]);
				}
			}
			return text;
		}

		public static string ToTitleCase(string text)
		{
			// Title-cases using the current culture's rules; .NET leaves words that are entirely
			// upper case unchanged.
			var textinfo = System.Globalization.CultureInfo.CurrentCulture.TextInfo;
			return textinfo.ToTitleCase(text);
		}

		/// <summary>
		/// Returns without showing anything for empty text or a null context. The using blocks and
		/// Dispose release only the managed wrappers; the dialog stays on screen after Show.
		/// </summary>
		public static void ShowDescriptionDialog(Context context, string text)
		{
			if (string.IsNullOrEmpty(text) || context == null)
				return;

			using (var rootView = LayoutInflater.From(context).Inflate(Resource.Layout.description_dialog, null))
			{
				using (var textView = rootView.FindViewById<TextView>(Resource.Id.info_details_description))
				{

					textView.SetText(text, TextView.BufferType.Spannable);
					var alertDialog = new AlertDialog.Builder(context)
					.SetView(rootView)
					.Create();

					alertDialog.Show();
					alertDialog.Dispose();
				}
			}
		}

		/// <summary>
		/// Recycles the bitmap behind the view's Drawable or, if that is null, its Background. Only
		/// an exact BitmapDrawable or RoundedDrawable type is recognised, and errors while
		/// recycling are ignored. The background's callback is then detached and the image cleared.
		/// </summary>
		public static void ClearImageviewBitmap(ImageView view)
		{
			if (view == null)
				return;

			try
			{
				Bitmap bitmap = null;

				Drawable drawable = view.Drawable ?? view.Background;
				if (drawable == null)
					return;

				Type drawableType = drawable.GetType();
				if (drawableType == typeof(BitmapDrawable))
				{
					bitmap = ((BitmapDrawable) drawable).Bitmap;
				}
				else if (drawableType == typeof(ImageViews.Rounded.RoundedDrawable))
				{
					bitmap = ((ImageViews.Rounded.RoundedDrawable) drawable).SourceBitmap;
				}
				if (bitmap != null)
					bitmap.Recycle();
			}
			catch (Exception)
			{
			}

			if (view.Background != null)
				view.Background.SetCallback(null);

			view.SetImageBitmap(null);
		}

		/// <summary>
		/// With no image URL, any existing files are deleted and null is returned; the database row
		/// is left to the caller. A new photo is downloaded and inserted. An existing one is kept
		/// when the URL contains its stored ImageSource. Otherwise it is downloaded again and
		/// returned with the old Id, without a database write here.
		/// </summary>
		public static Photo DownloadImageInfoPhoto(ImageInfoResponse imageInfo, Photo existingPhoto, int objectId, Constants.PointType objectType, string filesDir, AthensGuide.Data.Database db, bool isExtraPhoto = false, bool inDefaultDimensions = false)
		{
			if (imageInfo == null || string.IsNullOrEmpty(imageInfo.Image))
			{
				//delete photo if it exists
				if (existingPhoto != null && !string.IsNullOrEmpty(existingPhoto.ImagePath))
				{
					DeleteImage(existingPhoto.ImagePath);
					DeleteImage(GetThumbPath(existingPhoto.ImagePath));
				}
				return null;
			}

			Photo photo;
			if (existingPhoto == null)
			{
				photo = DownloadImage(imageInfo, objectId, objectType, filesDir, isExtraPhoto, inDefaultDimensions);
				if (photo != null)
					db.InsertPhoto(photo);
			}
			else
			{
				if (imageInfo.Image.Contains(existingPhoto.ImageSource))
					return existingPhoto;

				photo = DownloadImage(imageInfo, objectId, objectType, filesDir, isExtraPhoto, inDefaultDimensions);
				if (photo != null)
					photo.Id = existingPhoto.Id;
			}
			return photo;
		}

		public static void DeleteImage(string path)
		{
			var file = new File(path);
			if (file.Exists())
				file.Delete();
		}

		/// <summary>
		/// Lookup order: a null photo gives the default resource. ImageName gives a bundled
		/// drawable, with "_th" appended for thumbnails (for example "abc" becomes "abc_th"),
		/// falling back to the default. ImagePath gives the file on disk, thumbnail path derived,
		/// or the default when the file is missing. With neither set, null is returned.
		/// </summary>
		public static Bitmap GetBitmapFromPhoto(Android.Content.Res.Resources res, Photo photo, int width, int height, bool useThumb, int defaultImgResource)
		{
			if (photo == null)
				return LoadScaledDownBitmapForDisplay(null, res, defaultImgResource, width, height);

			if (!string.IsNullOrEmpty(photo.ImageName))
			{
				var resourceId = GetDrawableResourceIdentifier(!useThumb ? photo.ImageName : string.Format("{0}_{1}", photo.ImageName, "th"));

				if (resourceId == 0)
					resourceId = defaultImgResource;

				if (resourceId == 0)
					return null;

				return LoadScaledDownBitmapForDisplay(null, res, resourceId, width, height);
			}
			if (!string.IsNullOrEmpty(photo.ImagePath))
			{
				var imgPath = photo.ImagePath;
				if (useThumb)
					imgPath = GetThumbPath(imgPath);

				var imgFile = new File(imgPath);
				if (!imgFile.Exists())
				{
					return defaultImgResource > 0 ? LoadScaledDownBitmapForDisplay(null, res, defaultImgResource, width, height) : null;
				}
				return LoadScaledDownBitmapForDisplay(imgFile, null, 0, width, height);
			}
			return null;
		}

		/// <summary>
		/// Reads the constant of that name from the generated Resource.Drawable class by
		/// reflection. An unknown name or any error gives 0, which is never a valid Android
		/// resource id.
		/// </summary>
		public static int GetDrawableResourceIdentifier(string drawableName)
		{
			try
			{
				var field = typeof(Resource.Drawable).GetField(drawableName);
				if (field == null)
					return 0;
				return (int)field.GetValue(null);
			}
			catch (Exception)
			{
				return 0;
			}
		}

		public static int GetStringResourceIdentifier(string stringName)
		{
			try
			{
				var field = typeof(Resource.String).GetField(stringName);
				if (field == null)
					return 0;

				return (int)field.GetValue(null);
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// A zero requested size is treated as 2000 by 2000. The first decode reads only the
		/// bounds, without pixels. The sample size doubles while halving again still leaves both
		/// sides above the request. Example: 4000x3000 asked for 800x600 gives 2 (2000&gt;800,
		/// 1500&gt;600), then 4 (1000&gt;800, 750&gt;600), then stops since 500 is not above 800,
		/// so it decodes at 1000x750.
		/// </summary>
		public static Bitmap LoadScaledDownBitmapForDisplay(File imgFile, Android.Content.Res.Resources res, int resourceId, int reqWidth, int reqHeight)
		{
			// First decode with inJustDecodeBounds=true to check dimensions
			if (reqWidth == 0 || reqHeight == 0)
			{
				reqHeight = reqWidth = 2000;
			}
			var options = new BitmapFactory.Options();
			options.InJustDecodeBounds = true;
			if (imgFile != null)
				BitmapFactory.DecodeFile(imgFile.AbsolutePath, options);
			else
				BitmapFactory.DecodeResource(res, resourceId, options);

			// Calculate inSampleSize
			var imgWidth = options.OutWidth;
			var imgHeight = options.OutHeight;
			var inSampleSize = 1.0;
			while ((imgHeight / (2 * inSampleSize)) > reqHeight && (imgWidth / (2 * inSampleSize)) > reqWidth)
			{
				inSampleSize *= 2;
			}
			options.InSampleSize = (int)inSampleSize;

			// Decode bitmap with inSampleSize set
			options.InJustDecodeBounds = false;
			options.InPreferQualityOverSpeed = false;

			return DecodePhoto(imgFile, res, resourceId, options);
		}

		/// <summary>
		/// On OutOfMemoryError it forces a full collection, doubles InSampleSize and calls itself
		/// again, so each retry decodes at half the width and height.
		/// </summary>
		private static Bitmap DecodePhoto(File imgFile, Android.Content.Res.Resources res, int resourceId, BitmapFactory.Options options)
		{
			if (options == null)
				options = new BitmapFactory.Options { InJustDecodeBounds = false, InPreferQualityOverSpeed = false };

			try
			{
				if (imgFile != null)
					return BitmapFactory.DecodeFile(imgFile.AbsolutePath, options);
				return BitmapFactory.DecodeResource(res, resourceId, options);
			}
			catch (Java.Lang.OutOfMemoryError)
			{
				Log.Debug("DecodeResource", "Out Of Memory Error avoided");
				GC.Collect(GC.MaxGeneration);
				options.InSampleSize *= 2;
				return DecodePhoto(imgFile, res, resourceId, options);
			}
		}

		/// <summary>
		/// Empty or "photonotavailable" URLs give null. Unless inDefaultDimensions is set, a
		/// resized copy is tried first and the original URL is the fallback; an optional thumbnail
		/// is fetched the same way. Files named type_id.jpg and type_id_th.jpg are overwritten on
		/// re-download. Any write error returns null.
		/// </summary>
		private static Photo DownloadImage(ImageInfoResponse imageInfo, int objectId, Constants.PointType objectType, string filesDir, bool isExtraPhoto, bool inDefaultDimensions)
		{
			if (string.IsNullOrEmpty(imageInfo.Image))
				return null;
			if (imageInfo.Image.ToLower().Contains("photonotavailable"))
				return null;

			// For example, "a.jpg?x=1" becomes "a.jpg?w=" plus DownloadImageWidth plus
			// "&scale=both".
			var downloadPath = imageInfo.Image.Split('?')[0];
			downloadPath += string.Format("?w={0}&scale=both", Constants.DownloadImageWidth);
			var photoBytes = inDefaultDimensions ? null : RestWebServices.DownloadImage(downloadPath);
			if (photoBytes == null)
				photoBytes = RestWebServices.DownloadImage(imageInfo.Image);
			if (photoBytes == null)
				return null;

			byte[] thumbBytes = null;
			if (!string.IsNullOrEmpty(imageInfo.Thumb))
			{
				downloadPath = imageInfo.Thumb.Split('?')[0];
				downloadPath += string.Format("?w={0}&scale=both", Constants.DownloadThumbWidth);
				thumbBytes = inDefaultDimensions ? null : RestWebServices.DownloadImage(downloadPath);
				if (thumbBytes == null)
					thumbBytes = RestWebServices.DownloadImage(imageInfo.Thumb);
			}

			var otn = Constants.GetObjectTypeName(objectType);
			var photoName = string.Format("{0}_{1}.jpg", otn, objectId);
			var thumbName = string.Format("{0}_{1}_th.jpg", otn, objectId);
			// Extra photos and event photos get a random name so several per object do not
			// overwrite each other; the thumbnail name follows the photo name.
			if (isExtraPhoto || objectType == Constants.PointType.Event)
			{
				var guid = Guid.NewGuid();
				photoName = guid.ToString();
				thumbName = photoName + "_th.jpg";
				photoName += ".jpg";
			}
			try
			{
				using (var mypath = new File(filesDir, photoName))
				{
					var imgPath = mypath.AbsolutePath;
					using (var fos = new FileOutputStream(mypath, false))
					{
						fos.Write(photoBytes);
					}

					if (thumbBytes != null)
					{
						using (var mypath2 = new File(filesDir, thumbName))
						{
							using (var fos2 = new FileOutputStream(mypath2, false))
							{
								fos2.Write(thumbBytes);
							}
						}
					}

					// Only the main path is stored; GetThumbPath rebuilds the thumbnail path by
					// its naming rule. ImageSource has no query, which is why
					// DownloadImageInfoPhoto compares with Contains.
					return new Photo
					{
						ImagePath = imgPath,
						ObjectId = objectId,
						ObjectType = (int)objectType,
						ImageSource = imageInfo.Image.Split('?')[0],
					};
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Keeps the text before the first ".jpg" and appends "_th.jpg", matching DownloadImage's
		/// naming. For example, "/f/x_5.jpg" becomes "/f/x_5_th.jpg"; a path without ".jpg" just
		/// gets the suffix added.
		/// </summary>
		private static string GetThumbPath(string imagePath)
		{
			var index = imagePath.IndexOf(".jpg");
			if (index >= 0)
				imagePath = imagePath.Remove(index);
			imagePath += "_th.jpg";
			return imagePath;
		}
	}
}
