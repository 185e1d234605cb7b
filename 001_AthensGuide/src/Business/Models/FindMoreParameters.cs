using System.Collections.Generic;

namespace AthensGuide.Business.Models
{
    /// <summary>
    /// The attractions a "find more" search returned.
    /// </summary>
    public class FindMoreParameters
    {
        public List<int> AttractionIds { get; set; }
    }
}
