using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Specification;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ISpecificationOrder"/> facades by their family and their property values.
/// </summary>
public static class SpecificationOrderEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ISpecificationOrder x, ISpecificationOrder y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.Order, y.Order);
    }
}
