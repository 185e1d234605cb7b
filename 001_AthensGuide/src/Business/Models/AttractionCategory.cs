/*
 * AttractionCategory table row: _AttractionList's columns plus a string CategoryId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("AttractionCategory")]
    public class AttractionCategory : _AttractionList
    {
        public string CategoryId { get; set; }
    }
}
