/*
 * Keeps one row per language. The primary key Id is a nullable int. IsSelected and IsDownloaded
 * are int flags, not bools.
 */
using SQLite.Net.Attributes;

namespace AthensGuide.Business.Models
{
    [Table("Language")]
    public class Language
    {
        [PrimaryKey]
        public int? Id { get; set; }
        public int LanguageId { get; set; }
        public string LanguageCode { get; set; }
        public string LanguageName { get; set; }
        public int IsSelected { get; set; }
        public int IsDownloaded { get; set; }
    }
}
