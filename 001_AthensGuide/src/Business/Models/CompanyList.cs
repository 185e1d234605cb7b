/*
 * Holds one string CompanyId and, unlike the _CompanyList tables, carries no Table attribute.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    public class CompanyList
    {
        public string CompanyId { get; set; }
    }
}
