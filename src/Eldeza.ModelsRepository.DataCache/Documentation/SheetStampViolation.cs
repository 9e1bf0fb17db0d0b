/*
 * Records one stamp violation for a sheet: the sheet id, a name, a documentation subtype and a
 * violation kind.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public sealed record SheetStampViolation(
    ViewId SheetId,
    string Name,
    DocumentationSubtype Subtype,
    SheetStampViolationKind Kind);
