/*
 * Builds UI display text, either by joining the titles of a main area and a sub-area, or by
 * title-casing a string.
 */
using AthensGuide.Business.Models;

using System;
using System.Collections.Generic;
using System.Linq;

namespace AthensGuide.Droid.Data {
    public class UiMethods {
        /// <summary>
        /// For example, if only mainAreaId matches it gives "A", if both match it gives "A, B", and
        /// if neither matches it gives an empty string.
        /// </summary>
        public static string GetAreaText(List<Area> areas, int areaId, int mainAreaId) {
            var areaText = string.Empty;
            var subArea = areas.FirstOrDefault(a => a.AreaId == areaId);
            var mainArea = areas.FirstOrDefault(a => a.AreaId == mainAreaId);
            if (mainArea != null) {
                areaText += mainArea.Title;
            }
            if (subArea != null) {
                if (areaText.Length > 0) { 
                    areaText += ", ";
                }
                areaText += subArea.Title;
            }
            return areaText;
        }
        public string ToTitleCase(string str) {
            // Lowercasing first is needed because ToTitleCase leaves all-uppercase words
            // unchanged, so "ATHENS" becomes "Athens".
            return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(str.ToLower());
        }
    }
}
