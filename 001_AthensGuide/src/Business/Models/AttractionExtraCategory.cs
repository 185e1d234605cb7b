/*
 * AttractionExtraCategory table row: _AttractionList's columns plus a string ExtraCategory.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("AttractionExtraCategory")]
    public class AttractionExtraCategory : _AttractionList
    {
        public string ExtraCategory { get; set; }
    }
}
