using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.DocumentationRegisters;

/// <summary>
/// Identifies documentation set and pagination when exporting documentation registers.
/// </summary>
internal readonly record struct DocumentationSetWithPagination(
    RepositoryObjectId DocumentationSetId,
    PlacedTablePagination Pagination);
