/*
 * Downloads the offline map for the app's language into internal storage with a WebClient and
 * reports progress in a notification. Execute runs the checks in OnPreExecute, which refuse the
 * download when that language's map file already exists, the device is offline or the shared
 * DataManager flag shows another download running. If none of these apply, OnPreExecute claims
 * that flag. The download then runs asynchronously: DownloadProgressCallback updates the
 * notification percentage, and DownloadDataCompleted writes the bytes, shows the result toast,
 * finalises the notification, releases the flag and advances the shared NotificationId. The
 * language code "el" selects the Greek map and file, and any other code selects the English ones.
 */
using System;
using Android.App;
using Android.Content;
using Android.Support.V4.App;
using Android.Widget;
using AthensGuide.Droid.Data;
using Java.IO;
using System.Net;


namespace AthensGuide.Droid.AsyncTasks
{
	/// <summary>
	/// Async task for downloading offline maps from the server to the app's internal storage.
	/// </summary>
	public class DownloadMapTask
	{
		private readonly Activity _context;
		private readonly string _languageCode;

		/// <summary>
		/// Both fields stay null if building the notification fails; the event handlers then skip
		/// every notification update.
		/// </summary>
		private NotificationManager _notificationManager;
		private NotificationCompat.Builder _builder;

		private bool _shouldStartDownload;


		public DownloadMapTask(Activity context)
		{
			_context = context;
			_languageCode = _context.GetString(Resource.String.language_code);
		}


		public void Execute()
		{
			OnPreExecute();

			if (!_shouldStartDownload) return;

			var path = _languageCode.Equals("el") ? AthensGuide.Helpers.ServiceUris.OfflineMapGreek : AthensGuide.Helpers.ServiceUris.OfflineMapEnglish;

			using (var client = new WebClient())
			{
				client.DownloadDataCompleted += DownloadDataCompleted;
				client.DownloadProgressChanged += DownloadProgressCallback;
				client.DownloadDataAsync(new Uri(path));
			}
		}

		private void OnPreExecute()
		{
			_shouldStartDownload = false;

			using (var fileEn = new File(_context.FilesDir, "attiki_offline_en.map"))
			{
				using (var fileGr = new File(_context.FilesDir, "attiki_offline_gr.map"))
				{
					// Only the map of the language to download counts as already downloaded, so a
					// second language can still be fetched.
					if ((_languageCode.Equals("el") ? fileGr : fileEn).Exists())
					{
						Toast.MakeText(_context, Resource.String.maps_already_downloaded, ToastLength.Short).Show();
						return;
					}

					if (!Droid.Helpers.IsOnline(_context, _context.GetString(Resource.String.no_connectivity))) return;

					if (DataManager.Instance.IsDownloadingContent)
					{
						Toast.MakeText(_context, _context.GetString(Resource.String.already_downloading_content), ToastLength.Short).Show();
						return;
					}

					// Any exception while setting up the notification is swallowed, so the
					// download still starts, just without a progress display.
					try
					{
						_notificationManager = (NotificationManager)_context.GetSystemService(Context.NotificationService);
						_builder = new NotificationCompat.Builder(_context);
						_builder.SetContentTitle(_context.GetString(Resource.String.attiki_athens_guide));
						_builder.SetContentText("Downloading Maps for offline usage");
						// set icon
						_builder.SetSmallIcon(Android.Resource.Drawable.StatSysDownload);
					}
					catch (Exception) { /* don't put notification builder */ }

					Toast.MakeText(_context, _context.GetString(Resource.String.downloading_content), ToastLength.Short).Show();

					DataManager.Instance.IsDownloadingContent = true;
					_shouldStartDownload = true;
				}
			}
		}

		/// <summary>
		/// Gets invoked then download is done
		/// </summary>
		private void DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
		{
			// A cancelled, failed or empty download counts as a failure, and nothing is written.
			var result = !e.Cancelled && e.Error == null && e.Result != null;
			if (result)
			{
				var bytes = e.Result;

				var nameToSaveFile = _languageCode.Equals("el") ? "attiki_offline_gr.map" : "attiki_offline_en.map";

				try
				{
					using (var file = new File(_context.FilesDir, nameToSaveFile))
					{
						using (var fos = new FileOutputStream(file, false)) //false because we don't want to append to the existing file
						{
							fos.Write(bytes);
						}
					}
				}
				catch (Exception)
				{
					// A write error turns the message into the failure text.
					result = false;
				}
			}

			var message = _context.GetString(result ? Resource.String.downloaded_content_success : Resource.String.downloaded_content_failure);

			// UI thread operations

			_context.RunOnUiThread(() => Toast.MakeText(_context, message, ToastLength.Short).Show());

			// update notification
			if (_notificationManager != null && _builder != null)
			{
				// A progress of 0 of 0 removes the progress bar from the notification before the
				// final update.
				_builder.SetContentText("Download complete").SetProgress(0, 0, false);

				// success icon
				_builder.SetSmallIcon(Android.Resource.Drawable.StatSysDownloadDone);

				// Reuses the current NotificationId, so the finished state replaces the progress
				// notification.
				_notificationManager.Notify(DataManager.Instance.NotificationId, _builder.Build());

				_notificationManager.Dispose();
				_builder.Dispose();
			}

			// The flag and the id are updated even on failure, so a later download can start and
			// posts under a fresh notification id.
			DataManager.Instance.IsDownloadingContent = false;
			DataManager.Instance.NotificationId++;
		}

		/// <summary>
		/// Gets invoked then progress is changed
		/// </summary>
		private void DownloadProgressCallback(object sender, DownloadProgressChangedEventArgs e)
		{
			if (_notificationManager == null || _builder == null)
			{
				return;
			}

			// ProgressPercentage is shown against a maximum of 100, with indeterminate mode left
			// off.
			_builder.SetProgress(100, e.ProgressPercentage, false);

			_notificationManager.Notify(DataManager.Instance.NotificationId, _builder.Build());
		}
	}
}
