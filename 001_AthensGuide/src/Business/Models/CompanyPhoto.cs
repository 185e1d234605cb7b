/*
 * CompanyPhoto table row, internal to its assembly, with an int PhotoId beside _CompanyList's
 * columns.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("CompanyPhoto")]
    internal class CompanyPhoto : _CompanyList
    {
        public int PhotoId { get; set; }

    }
}
