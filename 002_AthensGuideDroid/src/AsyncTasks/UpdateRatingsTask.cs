/*
 * Copies ratings from the web service into the local database, at most once per UTC day. It reads
 * the last sync date and asks the service for ratings since then. It groups the rated object IDs
 * by point type and loads only those hotels, attractions, events and companies. It then copies
 * each rating onto the matching rows and writes them back together with a new sync date. Every
 * early return leaves the stored sync date unchanged, so after a failed request the next run asks
 * again from the same date.
 */
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using AthensGuide.Helpers;
using AthensGuide.Business.Models;
using AthensGuide.Droid.Data;

namespace AthensGuide.Droid.AsyncTasks
{
	public class UpdateRatingsTask : AsyncTask
	{
		protected override Java.Lang.Object DoInBackground (params Java.Lang.Object[] @params)
		{
			string lastSyncDate;

			using (AthensGuide.Data.Database db = SqlConnection.GetDatabase ())
				lastSyncDate = db.GetLastRatingsSyncDate ();

			var date = HelperFunctions.DateTimeFromString (lastSyncDate);

			// A stored date from today means the ratings are already current. An empty or
			// unparseable date does not stop the request.
			if (date.HasValue && date.Value.Date == System.DateTime.UtcNow.Date)
				return null;

			var result = RestWebServices.GetRatings (lastSyncDate);

			if (result.ResponseState == (int)AthensGuide.Helpers.Constants.ResponseState.NotFound)
				return null; // no ratings have been posted since the date of last sync

			// Any state other than success or not-found counts as a failure, and nothing is
			// written.
			if (result.ResponseState != (int)AthensGuide.Helpers.Constants.ResponseState.Succeed)
			{
				Android.Util.Log.Error ("UpdateRatingsTask", "request failed");
				return null;
			}

			var types = new Dictionary <AthensGuide.Helpers.Constants.PointType, List <int>> ();

			// The first pass collects IDs per point type, skipping object types with no known
			// point type, so each table is queried once. For example, ratings for hotel 5, hotel 7
			// and company 9 give Hotel → [5, 7] and Company → [9].
			foreach (var rating in result.ResponseData.List)
			{
				if (!AthensGuide.Helpers.Constants.ObjectTypeNames.ContainsKey (rating.ObjectType))
					continue;

				var pointType = AthensGuide.Helpers.Constants.ObjectTypeNames [rating.ObjectType];

				if (types.ContainsKey (pointType))
					types [pointType].Add (rating.ObjectId);
				else
					types.Add (pointType, new List <int> { rating.ObjectId });
			}

			var hotels = new List <Hotel> ();
			var attractions = new List <Attraction> ();
			var events = new List <Event> ();
			var companies = new List <Company> ();

			using (AthensGuide.Data.Database db = SqlConnection.GetDatabase ())
			{
				if (types.ContainsKey (AthensGuide.Helpers.Constants.PointType.Hotel))
					hotels = db.GetHotels (types [AthensGuide.Helpers.Constants.PointType.Hotel]).ToList ();

				if (types.ContainsKey (AthensGuide.Helpers.Constants.PointType.Attraction))
					attractions = db.GetAttractions (types [AthensGuide.Helpers.Constants.PointType.Attraction]).ToList ();

				if (types.ContainsKey (AthensGuide.Helpers.Constants.PointType.Event))
					events = db.GetEvents (types [AthensGuide.Helpers.Constants.PointType.Event]).ToList ();

				if (types.ContainsKey (AthensGuide.Helpers.Constants.PointType.Company))
					companies = db.GetCompanies (types [AthensGuide.Helpers.Constants.PointType.Company]).ToList ();
			}

			// The second pass applies each rating to the loaded rows. If the response rates the
			// same object twice, the later entry wins. Hotels store the value as Reputation, and
			// the other types store it as Rating.
			foreach (var ratingResponse in result.ResponseData.List)
			{
				AthensGuide.Helpers.Constants.PointType type;

				if (!AthensGuide.Helpers.Constants.ObjectTypeNames.TryGetValue (ratingResponse.ObjectType, out type))
					continue;

				int objectId = ratingResponse.ObjectId;
				float objectRating = ratingResponse.Rating;

				switch (type)
				{
				case AthensGuide.Helpers.Constants.PointType.Hotel:
					hotels.Where(h => h.HotelId == objectId).ToList().ForEach(h => h.Reputation = objectRating);
					break;
				case AthensGuide.Helpers.Constants.PointType.Attraction:
					attractions.Where (h => h.AttractionId == ratingResponse.ObjectId).ToList ().ForEach (a => a.Rating = objectRating);
					break;
				case AthensGuide.Helpers.Constants.PointType.Event:
					events.Where (h => h.EventId == ratingResponse.ObjectId).ToList ().ForEach (e => e.Rating = objectRating);
					break;
				case AthensGuide.Helpers.Constants.PointType.Company:
					companies.Where (h => h.CompanyId == ratingResponse.ObjectId).ToList ().ForEach (c => c.Rating = objectRating);
					break;
				}
			}

			// The time is taken after the request, so the next run asks for ratings from this
			// moment on.
			lastSyncDate = HelperFunctions.DateTimeToString (System.DateTime.UtcNow);

			// One database session writes the rows and the new sync date; types with no ratings
			// upsert empty lists.
			using (AthensGuide.Data.Database db = SqlConnection.GetDatabase ())
			{
				db.UpsertHotels (hotels);
				db.UpsertAttractions (attractions);
				db.UpsertEvents (events);
				db.UpsertCompanies (companies);
				db.UpsertLastRatingsSyncDate (lastSyncDate);
			}

			return null;
		}
	}
}
