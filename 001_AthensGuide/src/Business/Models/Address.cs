/*
 * Address table row with a nullable int key that SQLite assigns on insert. Route queries compare
 * this Id with an item's int AddressId, and a null Id never matches.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Address")]
    public class Address
    {
        [PrimaryKey, AutoIncrement]
        public int? Id { get; set; }
        public string LanguageCode { get; set; }
        public int ObjectId { get; set; }
        public int ObjectType { get; set; }
        public string Title { get; set; }
        public string Longtitude { get; set; }
        public string Latitute { get; set; }
        public string Street { get; set; }
        public string Number { get; set; }
        public string Postal { get; set; }
        public string AreaId { get; set; }
    }
}
