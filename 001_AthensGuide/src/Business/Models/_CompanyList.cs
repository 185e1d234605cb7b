/*
 * Gives any class deriving from it an int CompanyId property.
 */
namespace AthensGuide.Business.Models
{
    public class _CompanyList
    {
        public int CompanyId { get; set; }
    }
}
