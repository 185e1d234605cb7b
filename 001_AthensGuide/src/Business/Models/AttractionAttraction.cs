/*
 * AttractionAttraction table row: _AttractionList's columns plus a string SecondAttractionId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("AttractionAttraction")]
    public class AttractionAttraction: _AttractionList
    {
        public string SecondAttractionId { get; set; }
    }
}
