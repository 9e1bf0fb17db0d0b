using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Specification;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ISpecificationType"/> facades by their family and their property values.
/// </summary>
public static class SpecificationTypeEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ISpecificationType x, ISpecificationType y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.Type, y.Type);
    }
}
