using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ModelsRepository.BasicData.FacadeComparers;

/// <summary>
/// Compares two <see cref="IAttachedDocument"/> facades by their family and their property values.
/// </summary>
public static class AttachedDocumentEqualityComparer
{
    /// <summary>
    /// Tells whether the two facades are of one family and hold equal values.
    /// </summary>
    public static bool Equals(IAttachedDocument x, IAttachedDocument y)
    {
        Guard.ThrowIf.Argument.IsNull(x, nameof(x));
        Guard.ThrowIf.Argument.IsNull(y, nameof(y));
        return x.FamilyId == y.FamilyId &&
               Equals(x.Title, y.Title) &&
               Equals(x.DocumentTypeCode, y.DocumentTypeCode) &&
               Equals(x.Designation, y.Designation) &&
               Equals(x.Note, y.Note);
    }
}
