/*
 * AttractionHotel table row: _AttractionList's columns plus a string PhotoId.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("AttractionHotel")]
    public class AttractionHotel : _AttractionList
    {
        public string PhotoId { get; set; }
    }
}
