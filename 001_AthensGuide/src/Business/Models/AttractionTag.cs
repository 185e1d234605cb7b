/*
 * AttractionTag table row: _AttractionList's columns plus a string TagId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("AttractionTag")]
    public class AttractionTag : _AttractionList
    {
        public string TagId { get; set; }
    }
}
