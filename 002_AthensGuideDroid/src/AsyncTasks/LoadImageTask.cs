/*
 * Loads one stored photo by id in the background and shows it as an 80×80 bitmap in the given
 * ImageView, skipping the update if the task was cancelled.
 */
using Android.OS;
using Android.Widget;
using AthensGuide.Business.Models;
using AthensGuide.Data;
using AthensGuide.Droid.Data;

namespace AthensGuide.Droid.AsyncTasks
{
    public class LoadImageTask : AsyncTask
    {
        private readonly ImageView _imageToFill;
        private readonly int _mainPhotoId;
        
        public LoadImageTask(ImageView imageToFill, int mainPhotoId)
        {
            _imageToFill = imageToFill;
            _mainPhotoId = mainPhotoId;
        }
        
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            Photo photo;
            Database db;
            // The connection is closed before the bitmap is built, so the database is only held
            // for the single lookup.
            using (db = SqlConnection.GetDatabase())
            {
                photo = db.GetPhoto(_mainPhotoId);
            }

            if (!IsCancelled)
                return Helpers.GetBitmapFromPhoto(_imageToFill.Context.Resources, photo, 80, 80, false, Resource.Drawable.no_image);

            return null;
        }

        protected override void OnPostExecute(Java.Lang.Object bitmap)
        {
            // A cancelled task or a null bitmap leaves the view's current image in place.
            if (IsCancelled || bitmap == null)
            {
                return;
            }

            _imageToFill.SetImageBitmap((Android.Graphics.Bitmap)bitmap);
        }
    }
}
