using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IParametricGraphic"/> facades by their family and their property values.
/// </summary>
public static class ParametricGraphicEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IParametricGraphic x, IParametricGraphic y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               x.Data.SequenceEqual(y.Data) &&
               Equals(x.Color, y.Color) &&
               Equals(x.ParametricGraphicState, y.ParametricGraphicState);
    }
}
