/*
 * AttractionPhoto table row: _AttractionList's columns plus an int PhotoId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("AttractionPhoto")]
    public class AttractionPhoto : _AttractionList
    {
        public int PhotoId { get; set; }

    }
}
