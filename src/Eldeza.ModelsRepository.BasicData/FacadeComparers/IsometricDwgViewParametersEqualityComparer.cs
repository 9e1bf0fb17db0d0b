using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IIsometricDwgViewParameters"/> facades by their family and their property values.
/// </summary>
public static class IsometricDwgViewParametersEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IIsometricDwgViewParameters x, IIsometricDwgViewParameters y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.ProjectionTransformationMatrix, y.ProjectionTransformationMatrix) &&
               Equals(x.HideAuxiliaryGraphics, y.HideAuxiliaryGraphics);
    }
}
