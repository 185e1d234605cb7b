/*
 * A plain data holder for one category entry. It carries the point type, whether the category is
 * standard, its base category id, its list of sub-category ids and whether it is itself a
 * sub-category. The constructor sets every field except Name, and the sub-category flag defaults
 * to false.
 */
using AthensGuide.Business.Models;
using System.Collections.Generic;

namespace AthensGuide.Helpers
{
    public class GeneralCategory
    {
        public Constants.PointType PointType;
        public bool IsStandardCategory;
        public int BaseCategoryId;
        public List<int> SubCategories;
        public bool IsSubcategory;
        public string Name { get; set; }

        public GeneralCategory(Constants.PointType pointType, bool isStandardCategory, int baseCategoryId, List<int> subCategories,bool isSubCategory = false)
        {
            PointType = pointType;
            IsStandardCategory = isStandardCategory;
            BaseCategoryId = baseCategoryId;
            SubCategories = subCategories;
            IsSubcategory = isSubCategory;
        }
    }
}
