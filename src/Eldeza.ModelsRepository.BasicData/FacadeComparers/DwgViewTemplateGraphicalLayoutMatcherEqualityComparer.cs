using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IDwgViewTemplateGraphicalLayoutMatcher"/> facades by their family and their property values.
/// </summary>
public static class DwgViewTemplateGraphicalLayoutMatcherEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IDwgViewTemplateGraphicalLayoutMatcher x, IDwgViewTemplateGraphicalLayoutMatcher y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.GraphicalLayoutId, y.GraphicalLayoutId) &&
               Equals(x.SerialNumberInViewTemplate, y.SerialNumberInViewTemplate);
    }
}
