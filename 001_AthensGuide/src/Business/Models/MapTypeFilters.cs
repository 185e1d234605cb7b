/*
 * Stores which kinds of places the map shows, as one int flag per kind, under a string Id. The
 * property names, including ShowUseFul and ShowActivites, are the column names.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("MapTypeFilters")]
    public class MapTypeFilters
    {
        [PrimaryKey]
        public string Id { get; set; }
        public int ShowHotels { get; set; }
        public int ShowSeeDo { get; set; }
        public int ShowEvents { get; set; }
        public int ShowFoodFun { get; set; }
        public int ShowShopping { get; set; }
        public int ShowUseFul { get; set; }
        public int ShowActivites { get; set; }

    }
}
