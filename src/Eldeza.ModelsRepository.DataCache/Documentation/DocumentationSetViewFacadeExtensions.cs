/*
 * Extension methods that turn sheet and document views into register rows. Each overload first
 * rejects a null argument with an ArgumentNullException and then copies three values into a new
 * entry. A main-set sheet produces a SheetRegisterEntry keyed by its Number. Main-set, reference
 * and attached documents all produce a DocumentRegisterEntry keyed by their Designation.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public static class DocumentationSetViewFacadeExtensions
{
    /// <summary>
    /// Unlike the document overloads, this one carries the sheet's Number instead of a designation.
    /// </summary>
    public static SheetRegisterEntry ToRegisterEntry(this IMainSetSheet mainSetSheet)
    {
        Guard.ThrowIf.Argument.IsNull(mainSetSheet, nameof(mainSetSheet));

        return new SheetRegisterEntry(
            Number: mainSetSheet.Number,
            Title: mainSetSheet.Title,
            Note: mainSetSheet.Note
        );
    }

    /// <summary>
    /// The three document overloads map the same fields, so rows from different document kinds
    /// share one shape.
    /// </summary>
    public static DocumentRegisterEntry ToRegisterEntry(this IMainSetDocument mainSetDocument)
    {
        Guard.ThrowIf.Argument.IsNull(mainSetDocument, nameof(mainSetDocument));

        return new DocumentRegisterEntry(
            Designation: mainSetDocument.Designation,
            Title: mainSetDocument.Title,
            Note: mainSetDocument.Note
        );
    }

    public static DocumentRegisterEntry ToRegisterEntry(this IReferenceDocument referenceDocument)
    {
        Guard.ThrowIf.Argument.IsNull(referenceDocument, nameof(referenceDocument));

        return new DocumentRegisterEntry(
            Designation: referenceDocument.Designation,
            Title: referenceDocument.Title,
            Note: referenceDocument.Note
        );
    }

    public static DocumentRegisterEntry ToRegisterEntry(this IAttachedDocument attachedDocument)
    {
        Guard.ThrowIf.Argument.IsNull(attachedDocument, nameof(attachedDocument));

        return new DocumentRegisterEntry(
            Designation: attachedDocument.Designation,
            Title: attachedDocument.Title,
            Note: attachedDocument.Note
        );
    }
}
