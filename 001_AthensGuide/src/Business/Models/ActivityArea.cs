/*
 * ActivityArea table row: _ActivityList's columns plus a string AreaId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("ActivityArea")]
    public class ActivityArea : _ActivityList
    {
        public string AreaId { get; set; }
    }
}
