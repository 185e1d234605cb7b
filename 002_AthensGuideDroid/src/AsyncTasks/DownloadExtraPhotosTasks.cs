/*
 * Synchronises one point's extra photos with the server as an Android AsyncTask. OnPreExecute runs
 * on the UI thread and claims the shared DataManager download flag. DoInBackground fetches the
 * server list, deletes local images no longer listed, downloads missing ones up to a cap and
 * stores the resulting set. OnPostExecute reports the outcome and releases the flag.
 * _shouldStartDownload is set only in OnPreExecute and gates both later steps, so a refused start
 * does nothing and leaves the flag untouched. Stored photos are matched to server entries by
 * comparing ImageSource with PhotoFile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using AthensGuide.Services;
using Constants = AthensGuide.Helpers.Constants;
using Activity = Android.App.Activity;


namespace AthensGuide.Droid.AsyncTasks
{
	public class DownloadExtraPhotosTasks : AsyncTask
	{
		private readonly Activity _context;
		private readonly Constants.PointType _pointType;
		private readonly int _pointId;
		private readonly int _languageId;
		private readonly Action _callback;

		/// <summary>
		/// True only after OnPreExecute has claimed the download flag; both later steps read it
		/// before doing any work.
		/// </summary>
		private bool _shouldStartDownload;
		
	    /// <summary>
	    /// Kept from the background step so OnPostExecute can tell a NoData reply apart from a
	    /// plain success or failure.
	    /// </summary>
	    private Constants.ResponseState _responseState;


	    public DownloadExtraPhotosTasks(Activity context, Constants.PointType pointType, int pointId, int languageId, Action callback)
		{
			_context = context;
			_pointType = pointType;
			_pointId = pointId;
			_languageId = languageId;
			_callback = callback;
		}

		protected override void OnPreExecute()
		{
			_shouldStartDownload = false;

			// Another download already holds the shared flag, so this one is refused without
			// changing the flag.
			if (DataManager.Instance.IsDownloadingContent)
			{
				Toast.MakeText(_context, _context.GetString(Resource.String.already_downloading_content), ToastLength.Short).Show();
				return;
			}

			if (!Droid.Helpers.IsOnline(_context, _context.GetString(Resource.String.no_connectivity))) return;

			Toast.MakeText(_context, _context.GetString(Resource.String.downloading_content), ToastLength.Short).Show();

			DataManager.Instance.IsDownloadingContent = true;
			_shouldStartDownload = true;
		}

		protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
		{
			if (!_shouldStartDownload) return false;

			var response = RestWebServices.GetExtraPhotos(_languageId, _pointId, _pointType);

		    _responseState = (Constants.ResponseState) response.ResponseState;

		    // NoData still goes on as an empty list, so local extra photos are deleted to match a
		    // server that lists none.
		    if (response.ResponseState != (int)Constants.ResponseState.Success
				&& response.ResponseState != (int)Constants.ResponseState.NoData)
				return false;

			if (response.ResponseData == null || response.ResponseData.List == null)
			{
				response.ResponseData = new ListResponseClass<ExtraPhotoResponse>();
				response.ResponseData.List = new List<ExtraPhotoResponse>();
			}

			List<Photo> dbPhotos;

			using (var db = SqlConnection.GetDatabase())
			{
				dbPhotos = db.GetExtraPhotos(_pointType, _pointId).ToList();
			}

			if (!dbPhotos.Any() && !response.ResponseData.List.Any())
				return true;

			// Example: stored A and B, server lists B, C, C; B is kept, A's image file is deleted,
			// and C, deduplicated by GroupBy, becomes the only new photo to download.
			var photosToKeep = dbPhotos.Where(p => response.ResponseData.List.Any(r => r.PhotoFile == p.ImageSource)).ToList();

			foreach (var photoToDelete in dbPhotos.Where(p => !response.ResponseData.List.Any(r => r.PhotoFile == p.ImageSource)))
			{
				Droid.Helpers.DeleteImage(photoToDelete.ImagePath);
			}

			var newExtraPhotos = response.ResponseData.List.GroupBy(p => p.PhotoFile).Select(p => p.First()).Where(rp => !photosToKeep.Any(p => p.ImageSource == rp.PhotoFile)).ToList();

			using (var db = SqlConnection.GetDatabase())
			{
				var i = 0;
				var path = _context.FilesDir.AbsolutePath;
				// Downloads stop once kept plus new photos reach MaxNumberOfExtraPhotos. A failed
				// download returns null and is skipped, so the next candidate is tried.
				while (photosToKeep.Count < Constants.MaxNumberOfExtraPhotos && i < newExtraPhotos.Count)
				{
					var photo = newExtraPhotos[i++];

					var newPhoto = Droid.Helpers.DownloadImageInfoPhoto(new ImageInfoResponse { Image = photo.PhotoFile }, null, _pointId, _pointType, path, db, true, false);

					if (newPhoto != null)
					{
						photosToKeep.Add(newPhoto);
					}
				}

				// With no photo left, the stored set is still replaced and false is returned.
				return db.UpsertExtraPhotos(photosToKeep, _pointType, _pointId) && photosToKeep.Any();
			}
		}

		protected override void OnPostExecute(Java.Lang.Object result)
		{
			if (!_shouldStartDownload) return;


			string message;

            // A NoData reply shows its own message whatever the boolean result is.
            if (_responseState == Constants.ResponseState.NoData)
            {
                message = _context.GetString(Resource.String.no_downloadable_content_found);
            }
            else
            {
                switch ((bool)result)
                {
                    case true:
                        message = _context.GetString(Resource.String.downloaded_content_success);
                        break;
                    default:
                        message = _context.GetString(Resource.String.downloaded_content_failure);
                        break;
                }
            }

            // The callback runs only while the activity is not finishing.
            if (_callback != null && !_context.IsFinishing)
            {
                _callback();
            }

            Toast.MakeText(_context, message, ToastLength.Short).Show();

			// The flag is released only here, after a started download, since refused starts never
			// set it.
			DataManager.Instance.IsDownloadingContent = false;
		}
	}
}
