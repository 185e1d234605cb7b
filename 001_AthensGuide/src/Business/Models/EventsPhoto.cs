/*
 * Links an event to one photo id in the EventPhoto table.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("EventPhoto")]
    public class EventsPhoto : _EventList
    {
        public int PhotoId { get; set; }
    }
}
