/*
 * Bundles the identifiers tied to a documentation sheet stamp: the sheet, set and project family
 * ids, the set's product repository object id, and the documentation subtype.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.CacheControllers.Documentation;

internal readonly record struct DocumentationSheetStampSourceIds(
    FamilyId SheetFamilyId,
    FamilyId SetFamilyId,
    FamilyId ProjectFamilyId,
    RepositoryObjectId SetProductId,
    DocumentationSubtype Subtype);
