/*
 * Builds the list of export entries for documentation registers placed on a target view. Build
 * goes through the injected readers in list order; each reader groups its register family ids on
 * the view by documentation set and pagination, and each group becomes one entry. For each group
 * the set product is looked up and the reader's fill input is fetched through a per-reader
 * dictionary keyed by set id, so groups of the same set reuse one input. CreateRegisterData then
 * picks a Built entry or an Unavailable entry with a reason. Entry order follows reader order,
 * then the order in which each reader's dictionary enumerates its groups.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Extensions;
using System.Collections.Immutable;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.DocumentationRegisters;

/// <summary>
/// Collects export data for documentation registers placed on a target view.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDocumentationRegistersExportDataBuilder :
    IConcurrentDocumentationRegistersExportDataBuilder
{
    /// <summary>
    /// The order of this list sets the order of entries in the returned list.
    /// </summary>
    private readonly IReadOnlyList<IDocumentationRegisterExportReader> _readers;

    public ConcurrentDocumentationRegistersExportDataBuilder(
        IReadOnlyList<IDocumentationRegisterExportReader> readers)
    {
        ThrowIf.Argument.IsNull(readers);

        _readers = readers;
    }

    /// <summary>
    /// Each set/pagination group from each reader yields exactly one entry, available or not. An
    /// empty reader list, or a view with no registers, gives an empty list.
    /// </summary>
    public ConstantList<PlacedTableExportData<DocumentationRegisterFillInput>> Build(
        IRepositoryReadAccess readAccess,
        IReadOnlyProductView targetView,
        string targetProductName)
    {
        ThrowIf.Argument.IsNull(readAccess);
        ThrowIf.Argument.IsNull(targetView);
        ThrowIf.Argument.IsNull(targetProductName);

        var exportData = ConstantList.CreateBuilder<PlacedTableExportData<DocumentationRegisterFillInput>>();

        foreach (var reader in _readers)
        {
            // This dictionary is created anew for each reader because it is keyed only by set id.
            // Each reader reads a different kind of fill input, so one reader's input must not be
            // reused by another reader for the same set.
            var fillInputBySetId = new Dictionary<ProductId, DocumentationRegisterFillInput>();

            // Two registers of one kind share a group only when both their set id and their
            // pagination match. The same set with two paginations gives two groups and two
            // entries.
            foreach (var (setWithPagination, registerIds) in reader.GetRegisterIdsBySetAndPagination(targetView))
            {
                exportData.Add(BuildRegisterData(
                    readAccess,
                    reader,
                    fillInputBySetId,
                    setWithPagination,
                    registerIds.MoveToConstant(),
                    targetProductName));
            }
        }

        return exportData.MoveToConstant();
    }

    /// <summary>
    /// When the set id does not resolve to a product, the reader is never asked for a fill input.
    /// CreateRegisterData then reports the entry as not in set.
    /// </summary>
    private static PlacedTableExportData<DocumentationRegisterFillInput> BuildRegisterData(
        IRepositoryReadAccess readAccess,
        IDocumentationRegisterExportReader reader,
        Dictionary<ProductId, DocumentationRegisterFillInput> fillInputBySetId,
        DocumentationSetWithPagination setWithPagination,
        ConstantList<FamilyId> registerIds,
        string targetProductName)
    {
        var documentationSet = FindDocumentationSet(readAccess, setWithPagination.DocumentationSetId);
        var fillInput = documentationSet is null
            ? null
            : GetOrReadFillInput(readAccess, reader, fillInputBySetId, documentationSet);

        return CreateRegisterData(
            documentationSet,
            reader.RegisterName,
            fillInput,
            setWithPagination.Pagination,
            registerIds,
            targetProductName);
    }

    /// <summary>
    /// The first group of a set triggers reader.TryRead. Later groups of the same set, for example
    /// with another pagination, take the stored result from fillInputBySetId instead of reading
    /// again.
    /// </summary>
    private static DocumentationRegisterFillInput? GetOrReadFillInput(
        IRepositoryReadAccess readAccess,
        IDocumentationRegisterExportReader reader,
        Dictionary<ProductId, DocumentationRegisterFillInput> fillInputBySetId,
        IReadOnlyProduct documentationSet) =>
        fillInputBySetId.GetOrAdd(
            documentationSet.Id,
            () => reader.TryRead(readAccess, documentationSet, out var input) ? input : null);

    /// <summary>
    /// The stored RepositoryObjectId is wrapped in a ProductId. Null means no product with that id
    /// can be read through readAccess.
    /// </summary>
    private static IReadOnlyProduct? FindDocumentationSet(
        IRepositoryReadAccess readAccess,
        RepositoryObjectId documentationSetId) =>
        readAccess.TryGetProduct(new ProductId(documentationSetId), out var documentationSet)
            ? documentationSet
            : null;

    /// <summary>
    /// The outcome depends only on whether documentationSet and fillInput are null. Pagination is
    /// passed on only for a Built entry.
    /// </summary>
    private static PlacedTableExportData<DocumentationRegisterFillInput> CreateRegisterData(
        IReadOnlyProduct? documentationSet,
        string registerName,
        DocumentationRegisterFillInput? fillInput,
        Eldeza.ModelsRepository.BasicData.Tables.PlacedTablePagination pagination,
        ConstantList<FamilyId> registerIds,
        string targetProductName)
    {
        // There is no set product to take a name from, so the entry is named after
        // targetProductName instead.
        if (documentationSet is null)
        {
            return PlacedTableExportData<DocumentationRegisterFillInput>.Unavailable(
                new PlacedTableExportName(targetProductName, registerName),
                PlacedTableUnavailableReason.DocumentationRegisterNotInSet,
                registerIds);
        }

        // Once the set exists, the export name uses the set's own product name, not the target
        // product name.
        var exportName = new PlacedTableExportName(
            documentationSet.GetProductName(),
            registerName);

        // A null fillInput covers both a set without the templates facade and a template that
        // could not be built or parsed. Both cases are reported as template not found.
        return fillInput is null
            ? PlacedTableExportData<DocumentationRegisterFillInput>.Unavailable(
                exportName,
                PlacedTableUnavailableReason.DocumentationRegisterTemplateNotFound,
                registerIds)
            : PlacedTableExportData<DocumentationRegisterFillInput>.Built(
                exportName,
                fillInput,
                pagination,
                registerIds);
    }
}
