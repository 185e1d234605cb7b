/*
 * ActivityActivity table row: _ActivityList's columns plus a string _ActivityId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("ActivityActivity")]
    public class ActivityActivity : _ActivityList
    {
        public string _ActivityId { get; set; }
    }
}
