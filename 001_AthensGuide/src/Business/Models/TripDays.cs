using System;
using System.Collections.Generic;

namespace AthensGuide.Business.Models
{
    /// <summary>
    /// One date of a trip with its header text and the attractions planned for it.
    /// </summary>
    public class TripDay
    {
        public DateTime MyTripDate { get; set; }
        public string Day { get; set; }
        public string CategoryId { get; set; }
        public List<TripDayAtt> TripDayAtt { get; set; }
    }

    /// <summary>
    /// One date of a trip with its header text and the activities planned for it.
    /// </summary>
    public class TripDayAct
    {
        public DateTime MyTripActivitiesDate { get; set; }
        public string Day { get; set; }
        public string CategoryId { get; set; }
        public List<TripActivity> TripActivities { get; set; }
    }
}
