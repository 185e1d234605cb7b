/*
 * Refreshes each hotel's has-coupons flag from the web service, at most once per UTC calendar day.
 * The last sync date is kept in an application setting and sent with the request. It is advanced
 * only after a response with data has been applied, so a failed request is retried on the next
 * run. Results are written to the database only, and the task always returns null.
 */
using Android.OS;
using System;
using System.Linq;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Data;
using AthensGuide.Helpers;
using Android.Util;

namespace AthensGuide.Droid.AsyncTasks
{
    public class UpdateHotelCouponsTask : AsyncTask
    {
        private const string CouponsSyncDateKey = "LastCouponSyncDate";

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            string lastSyncDate;
            using (var db = SqlConnection.GetDatabase())
            {
                var setting = db.GetApplicationSetting(CouponsSyncDateKey);
                // Null when the setting is missing, which leaves lastDate null and forces a
                // request.
                lastSyncDate = setting?.Description;
            }

            DateTime? lastDate = HelperFunctions.DateTimeFromString(lastSyncDate);
            if (lastDate != null)
            {
                var now = DateTime.UtcNow;
                // Only the date parts are compared, so a sync at 23:59 UTC allows another at
                // 00:01.
                if (lastDate.Value.Date == now.Date)
                {
                    return null;
                }
            }

            // The raw stored string, possibly null on the first run, is passed as the since-date.
            var response = RestWebServices.GetHotelCoupons(lastSyncDate);
            if (response.ResponseData == null)
            {
                Log.Error("UpdateCouponsTask", "request failed");
                return null;
            }

            // Each entry maps a hotel key to a flag; the true and false keys are applied as two
            // batch updates.
            var hotelsWithCoupons = response.ResponseData.Where(r => r.value == true).Select(r => r.key).ToList();
            var hotelsWithoutCoupons = response.ResponseData.Where(r => r.value == false).Select(r => r.key).ToList();

            using (var db = SqlConnection.GetDatabase())
            {
                db.UpdateHotelCoupons(hotelsWithCoupons, true);
                db.UpdateHotelCoupons(hotelsWithoutCoupons, false);
            }

            // The new date is taken after the updates, so a crash before this point keeps the old
            // date and the request is repeated.
            lastSyncDate = HelperFunctions.DateTimeToString(DateTime.UtcNow);
            using (var db = SqlConnection.GetDatabase())
            {
                db.UpsertApplicationSetting(CouponsSyncDateKey, lastSyncDate);
            }
   
            return null;
        }
    }
}
