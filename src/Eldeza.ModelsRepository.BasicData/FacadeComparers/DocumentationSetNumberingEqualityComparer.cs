using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IDocumentationSetNumbering"/> facades by their family and their property values.
/// </summary>
public static class DocumentationSetNumberingEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IDocumentationSetNumbering x, IDocumentationSetNumbering y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.MainSetSheetOrDocumentAutoNumbers, y.MainSetSheetOrDocumentAutoNumbers) &&
               Equals(x.MainSetSheetOrDocumentCount, y.MainSetSheetOrDocumentCount) &&
               Equals(x.StampSheetNumbers, y.StampSheetNumbers) &&
               Equals(x.WholeSetPageNumbers, y.WholeSetPageNumbers) &&
               Equals(x.StampSheetCounts, y.StampSheetCounts) &&
               Equals(x.WholeSetPageCount, y.WholeSetPageCount);
    }
}
