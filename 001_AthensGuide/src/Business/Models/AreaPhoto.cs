/*
 * AreaPhoto table row: _AreaList's columns plus a string PhotoId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("AreaPhoto")]
    public class AreaPhoto : _AreaList
    {
        public string PhotoId { get; set; }

    }
}
