/*
 * Builds export data for the tables placed on a product view. The view's table references are
 * grouped by source table view and pagination. Each group becomes one PlacedTableExportData: Built
 * with content, or Unavailable with a reason. Work is shared between groups through three
 * dictionaries local to one Build call, holding profile and template per profile product,
 * instances per table view product, and content per table view id. Rows come from the instances
 * collector and the document rows calculator, with values read through a provider built on the
 * read access.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.ExportViewToDwg.ExportDataBuilding.Resources;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.PropertyValueInfo;
using Eldeza.ModelsRepository.Views;
using Eldeza.ServerUtils;
using Eldeza.TableView;
using Eldeza.TableView.DataProvider;
using Eldeza.TableView.DataProvider.Data;
using Eldeza.TableView.ProfileDataBuilding;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using System;
using System.Collections.Generic;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding.TableViews;

/// <summary>
/// Keeps only injected collaborators, so all caching lives in the local dictionaries of a single
/// Build call.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewsExportDataBuilder : IConcurrentTableViewsExportDataBuilder
{
    private readonly IConcurrentTableViewProfileBuilder _profileBuilder;
    private readonly IConcurrentTableTemplateBuilder _templateBuilder;
    private readonly IConcurrentProductAnyLevelInstancesCollector _instancesCollector;
    private readonly IConcurrentTableViewDocumentRowsCalculator _documentRowsCalculator;
    private readonly IConcurrentFamilyFacadeDataCreator _familyFacadeDataCreator;

    public ConcurrentTableViewsExportDataBuilder(
        IConcurrentTableViewProfileBuilder profileBuilder,
        IConcurrentTableTemplateBuilder templateBuilder,
        IConcurrentProductAnyLevelInstancesCollector instancesCollector,
        IConcurrentTableViewDocumentRowsCalculator documentRowsCalculator,
        IConcurrentFamilyFacadeDataCreator familyFacadeDataCreator)
    {
        _ = profileBuilder ?? throw new ArgumentNullException(nameof(profileBuilder));
        _ = templateBuilder ?? throw new ArgumentNullException(nameof(templateBuilder));
        _ = instancesCollector ?? throw new ArgumentNullException(nameof(instancesCollector));
        _ = documentRowsCalculator ?? throw new ArgumentNullException(nameof(documentRowsCalculator));
        _ = familyFacadeDataCreator ?? throw new ArgumentNullException(nameof(familyFacadeDataCreator));

        _profileBuilder = profileBuilder;
        _templateBuilder = templateBuilder;
        _instancesCollector = instancesCollector;
        _documentRowsCalculator = documentRowsCalculator;
        _familyFacadeDataCreator = familyFacadeDataCreator;
    }

    public ConstantList<PlacedTableExportData<TableViewExportContent>> Build(
        IRepositoryReadAccess readAccess,
        IReadOnlyProductView targetView)
    {
        _ = readAccess ?? throw new ArgumentNullException(nameof(readAccess));
        _ = targetView ?? throw new ArgumentNullException(nameof(targetView));

        // Grouping comes first so the result list can be sized to the number of groups, one output
        // item per distinct source view and pagination pair.
        var tableReferenceIdsBySourceViewAndPagination = GetTableReferenceIdsBySourceViewAndPagination(targetView);
        // One value provider is created per call and shared by every rows calculation.
        var valueInfoProvider = new ReadAccessPropertyValueInfoProvider(readAccess, _familyFacadeDataCreator);
        var profileAndTemplateByProfileProductId = new Dictionary<ProductId, ProfileAndTemplate>();
        var instancesByTableViewProductId = new Dictionary<ProductId, InstancesCollection>();
        var contentByTableViewId = new Dictionary<ViewId, TableViewExportContent>();
        var resultBuilder = ConstantList.CreateBuilder<PlacedTableExportData<TableViewExportContent>>(tableReferenceIdsBySourceViewAndPagination.Count);
        // Each group's FamilyId builder is frozen with MoveToConstant as it is passed on, and
        // output order follows the dictionary's enumeration order.
        foreach (var (sourceViewWithPagination, tableReferenceIdsBuilder) in tableReferenceIdsBySourceViewAndPagination)
        {
            var item = BuildForTableView(
                readAccess,
                valueInfoProvider,
                profileAndTemplateByProfileProductId,
                instancesByTableViewProductId,
                contentByTableViewId,
                sourceViewWithPagination,
                tableReferenceIdsBuilder.MoveToConstant());
            resultBuilder.Add(item);
        }

        return resultBuilder.MoveToConstant();
    }

    /// <summary>
    /// For example, references A(view V, P1), B(V, P1) and C(V, P2) give two keys: (V,P1) with
    /// [A,B] and (V,P2) with [C]. A reference with an empty SourceViewId is skipped and appears in
    /// no output item.
    /// </summary>
    private static ConstantDictionary<SourceViewWithPagination, ConstantList<FamilyId>.Builder> GetTableReferenceIdsBySourceViewAndPagination(
        IReadOnlyProductView targetView)
    {
        var resultBuilder = ConstantDictionary.CreateBuilder<SourceViewWithPagination, ConstantList<FamilyId>.Builder>();
        foreach (var tableReference in targetView.GetPredefinedFacades<ITableReference>())
        {
            if (tableReference.SourceViewId.IsEmpty)
            {
                continue;
            }

            var pagination = tableReference.ToPagination();
            var sourceViewWithPagination = new SourceViewWithPagination(tableReference.SourceViewId, pagination);
            // A list builder is created only the first time a key is seen. Later references with
            // an equal view id and pagination append to that same builder.
            resultBuilder
                .GetOrAdd(sourceViewWithPagination, () => ConstantList.CreateBuilder<FamilyId>())
                .Add(tableReference.FamilyId);
        }

        return resultBuilder.MoveToConstant();
    }

    /// <summary>
    /// Checks run in a fixed order and the first failure wins: source view, then profile, then
    /// template, then document columns. Every outcome carries the group's reference ids.
    /// </summary>
    private PlacedTableExportData<TableViewExportContent> BuildForTableView(
        IRepositoryReadAccess readAccess,
        IPropertyValueInfoProvider valueInfoProvider,
        Dictionary<ProductId, ProfileAndTemplate> profileAndTemplateByProfileProductId,
        Dictionary<ProductId, InstancesCollection> instancesByTableViewProductId,
        Dictionary<ViewId, TableViewExportContent> contentByTableViewId,
        SourceViewWithPagination sourceViewWithPagination,
        ConstantList<FamilyId> tableReferenceIds)
    {
        var (tableViewId, pagination) = sourceViewWithPagination;
        // Both the product, found by the view id's model id, and the table view inside it must
        // exist. If either is missing, the name is built from ids, since no product or view name
        // can be read.
        if (!readAccess.TryGetProduct(tableViewId.DataObjectId.ModelId, out var tableViewProduct) ||
            !tableViewProduct.TryGetModelView(tableViewId, out IReadOnlyTableView? tableView))
        {
            return PlacedTableExportData<TableViewExportContent>.Unavailable(
                NewMissingTableViewName(tableViewId),
                PlacedTableUnavailableReason.SourceViewNotFound,
                tableReferenceIds);
        }

        var tableViewExportName = new PlacedTableExportName(
            tableViewProduct.GetProductName(),
            tableView.GetViewName());

        if (!readAccess.TryGetTableViewProfileProduct(tableView, out var profileProduct) ||
            !profileProduct.TryGetTableViewProfileBuildInput(out var profileInput))
        {
            return PlacedTableExportData<TableViewExportContent>.Unavailable(
                tableViewExportName,
                PlacedTableUnavailableReason.ProfileNotFound,
                tableReferenceIds);
        }

        // The profile input is checked first, so a profile product lacking both inputs reports
        // ProfileNotFound.
        if (!profileProduct.TryGetTableTemplateBuildInput(out var templateInput))
        {
            return PlacedTableExportData<TableViewExportContent>.Unavailable(
                 tableViewExportName,
                 PlacedTableUnavailableReason.TemplateNotCaptured,
                 tableReferenceIds);
        }

        // Profile and template are built together, once per profile product, and only after all
        // three checks pass. Table views sharing that profile product reuse both.
        var (profile, template) = profileAndTemplateByProfileProductId
            .GetOrAdd(profileProduct.Id, () => new(_profileBuilder.Build(profileInput), _templateBuilder.Build(templateInput)));
        // Content is cached per table view id, so groups of one view that differ only in
        // pagination reuse the same rows. Pagination is applied only to the Built result.
        var content = contentByTableViewId.GetOrAdd(
            tableViewId,
            () => new(template, CalculateRows(readAccess, valueInfoProvider, instancesByTableViewProductId, tableViewProduct, profileProduct.Id, profile)));
        // This check runs after caching, so a view without columns is calculated once and each of
        // its groups is reported Unavailable.
        if (!content.Rows.HasColumns)
        {
            return PlacedTableExportData<TableViewExportContent>.Unavailable(
                 tableViewExportName,
                 PlacedTableUnavailableReason.NoDocumentColumns,
                 tableReferenceIds);
        }

        return PlacedTableExportData<TableViewExportContent>.Built(
            tableViewExportName,
            content,
            pagination,
            tableReferenceIds);
    }

    private TableViewDocumentRows CalculateRows(
        IRepositoryReadAccess readAccess,
        IPropertyValueInfoProvider valueInfoProvider,
        Dictionary<ProductId, InstancesCollection> instancesByTableViewProductId,
        Eldeza.ModelsRepository.Products.IReadOnlyProduct tableViewProduct,
        ProductId profileProductId,
        TableViewProfile profile)
    {
        // Instances are collected once per table view product, so several table views of one
        // product share one collection.
        var instances = instancesByTableViewProductId.GetOrAdd(
            tableViewProduct.Id,
            () => _instancesCollector.Collect(readAccess, tableViewProduct));
        return _documentRowsCalculator.Calculate(profileProductId, profile, instances, valueInfoProvider, default);
    }

    /// <summary>
    /// Only ids are available here: the model id stands in for the product name and the data object
    /// id for the view name.
    /// </summary>
    private static PlacedTableExportName NewMissingTableViewName(ViewId tableViewId)
    {
        return new PlacedTableExportName(
            tableViewId.DataObjectId.ModelId.ToString(),
            tableViewId.DataObjectId.ToString());
    }

    /// <summary>
    /// Cached value holding the profile and template built from one profile product.
    /// </summary>
    private readonly record struct ProfileAndTemplate(
        TableViewProfile Profile,
        TableTemplate Template);

    /// <summary>
    /// Grouping key. As a record struct it compares by value, so references with equal view id and
    /// pagination fall into one group.
    /// </summary>
    private readonly record struct SourceViewWithPagination(
        ViewId SourceViewId,
        PlacedTablePagination Pagination);
}
