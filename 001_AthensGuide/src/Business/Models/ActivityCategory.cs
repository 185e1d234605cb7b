/*
 * ActivityCategory table row: _ActivityList's columns plus a string CategoryId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("ActivityCategory")]
    public class ActivityCategory : _ActivityList
    {
        public string CategoryId { get; set; }
    }
}
