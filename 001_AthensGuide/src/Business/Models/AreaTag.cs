/*
 * AreaTag table row: _AreaList's columns plus a string TagId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("AreaTag")]
    public class AreaTag : _AreaList
    {
        public string TagId { get; set; }

    }
}
