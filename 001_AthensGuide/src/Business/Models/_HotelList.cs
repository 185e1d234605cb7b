/*
 * Supplies the int HotelId stored by every Hotel link table that derives from it.
 */
namespace AthensGuide.Business.Models
{
    public class _HotelList
    {
        public int HotelId { get; set; }
    }
}
