using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="ISpaceMesh"/> facades by their family and their property values.
/// </summary>
public static class SpaceMeshEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(ISpaceMesh x, ISpaceMesh y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               x.Faces.SequenceEqual(y.Faces) &&
               x.Vertices.SequenceEqual(y.Vertices) &&
               Equals(x.Color, y.Color) &&
               Equals(x.CutDirection, y.CutDirection) &&
               Equals(x.CutStart, y.CutStart) &&
               Equals(x.CutLength, y.CutLength);
    }
}
