/*
 * ActivityTag table row: _ActivityList's columns plus a string TagId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("ActivityTag")]
    public class ActivityTag : _ActivityList
    {
        public string TagId { get; set; }
    }
}
