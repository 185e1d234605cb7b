/*
 * ActivityAttraction table row: _ActivityList's columns plus int AttractionId and int SortOrder.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("ActivityAttraction")]
    public class ActivityAttraction : _ActivityList
    {
        public int  AttractionId { get; set; }
        public int SortOrder { get; set; }
    }
}
