/*
 * Links an event to an extra category id in the EventExtraCategory table.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("EventExtraCategory")]
    public class EventsExtraCategory : _EventList
    {
        public string ExtraCategoryId { get; set; }
    }
}
