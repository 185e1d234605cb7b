/*
 * Supplies TripId as a string, whereas Trip itself keys on an int Id.
 */
namespace AthensGuide.Business.Models
{
    public class _TripList
    {
       public string TripId { get; set; }
    }
}
