/*
 * Appuser table row keyed by string Id, holding Username, Password, names, Avatar, three provider
 * ids and SelectedLanguage for one user. Every column is text except the int IsActive, so
 * BirthDate and DateSinceLastSynchronize are stored as strings.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Appuser")]
    public class Appuser
    {
        [PrimaryKey]
        public string Id { get; set; }
        public string Password { get; set; }
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Nickname { get; set; }
        public string Sex { get; set; }
        public string BirthDate { get; set; }
        public string Avatar { get; set; }
        public string FacebookId { get; set; }
        public string TwitterId { get; set; }
        public string GoogleId { get; set; }
        public int IsActive { get; set; }
        public string SelectedLanguage { get; set; }
        public string DateSinceLastSynchronize { get; set; }
    }
}
