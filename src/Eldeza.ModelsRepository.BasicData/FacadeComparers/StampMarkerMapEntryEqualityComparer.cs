using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IStampMarkerMapEntry"/> facades by their property values.
/// </summary>
public static class StampMarkerMapEntryEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades hold equal values.
    /// </summary>
    public static bool Equals(IStampMarkerMapEntry x, IStampMarkerMapEntry y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return Equals(x.MarkerNumber, y.MarkerNumber) &&
               Equals(x.Owner, y.Owner) &&
               Equals(x.FieldId, y.FieldId);
    }
}
