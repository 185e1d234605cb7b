/*
 * AttractionActivity table row: _AttractionList's columns plus a string ActivityId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("AttractionActivity")]
    public class AttractionActivity : _AttractionList
    {
        public string ActivityId { get; set; }
    }
}
