using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IStampTemplateMarkerCell"/> facades by their property values.
/// </summary>
public static class StampTemplateMarkerCellEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades hold equal values.
    /// </summary>
    public static bool Equals(IStampTemplateMarkerCell x, IStampTemplateMarkerCell y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return Equals(x.TemplateId, y.TemplateId) &&
               Equals(x.SectionIndex, y.SectionIndex) &&
               Equals(x.RowIndexWithinSection, y.RowIndexWithinSection) &&
               Equals(x.ColumnIndex, y.ColumnIndex) &&
               Equals(x.MarkerNumber, y.MarkerNumber);
    }
}
