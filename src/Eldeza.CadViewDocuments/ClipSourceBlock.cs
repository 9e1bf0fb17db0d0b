using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// The block table record of a source view together with the source document's scale.
/// </summary>
/// <param name="BlockTableRecordId">Identifies the source's block table record.</param>
/// <param name="SourceDocumentScale">The source document's scale.</param>
public readonly record struct ClipSourceBlock(ObjectId BlockTableRecordId, PositiveScalar SourceDocumentScale);
