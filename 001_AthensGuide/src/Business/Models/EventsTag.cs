/*
 * Links an event to one tag id in the EventTag table.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("EventTag")]
    public class EventsTag : _EventList
    {
        public string TagId { get; set; }
    }
}
