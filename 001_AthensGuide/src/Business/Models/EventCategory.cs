/*
 * EventCategory table row: _EventList's columns plus a string CategoryId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("EventCategory")]
    public class EventCategory : _EventList
    {
        public string CategoryId { get; set; }
    }
}
