/*
 * ActivityPhoto table row: _ActivityList's columns plus a string PhotoId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("ActivityPhoto")]
    public class ActivityPhoto : _ActivityList
    {
        public string PhotoId { get; set; }
    }
}
