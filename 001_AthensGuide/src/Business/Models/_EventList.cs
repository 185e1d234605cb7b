/*
 * Supplies the int EventId that every EventExtraCategory, EventPhoto and EventTag row stores.
 */
namespace AthensGuide.Business.Models
{
    public class _EventList
    {
        public int EventId { get; set; }
    }
}
