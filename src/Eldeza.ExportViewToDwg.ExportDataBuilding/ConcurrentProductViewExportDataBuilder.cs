/*
 * Builds the export data for one product view inside a repository transaction that is rolled back
 * once building finishes. The top view is built first, and its failure ends the build with that
 * reason. Otherwise the code gathers the source views of valid clip references, the table views
 * and the documentation registers. These are combined with the top view into a single result. The
 * write access is passed through to the single-view builder, while the table and register builders
 * receive only its read access.
 */
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.ExportViewToDwg.ExportDataBuilding.DocumentationRegisters;
using Eldeza.ExportViewToDwg.ExportDataBuilding.TableViews;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ExportViewToDwg.ExportDataBuilding;

[Eldeza.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class ConcurrentProductViewExportDataBuilder : IConcurrentProductViewExportDataBuilder
{
    private readonly IConcurrentRepository _repository;
    private readonly IConcurrentSingleViewExportDataBuilder _singleViewExportDataBuilder;
    private readonly IConcurrentTableViewsExportDataBuilder _tableViewsExportDataBuilder;
    private readonly IConcurrentDocumentationRegistersExportDataBuilder _documentationRegistersExportDataBuilder;

    public ConcurrentProductViewExportDataBuilder(
            IConcurrentRepository repository,
            IConcurrentSingleViewExportDataBuilder singleViewExportDataBuilder,
            IConcurrentTableViewsExportDataBuilder tableViewsExportDataBuilder,
            IConcurrentDocumentationRegistersExportDataBuilder documentationRegistersExportDataBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(repository, nameof(repository));
        Guard.ThrowIf.Argument.IsNull(singleViewExportDataBuilder, nameof(singleViewExportDataBuilder));
        Guard.ThrowIf.Argument.IsNull(tableViewsExportDataBuilder, nameof(tableViewsExportDataBuilder));
        Guard.ThrowIf.Argument.IsNull(documentationRegistersExportDataBuilder, nameof(documentationRegistersExportDataBuilder));

        _repository = repository;
        _singleViewExportDataBuilder = singleViewExportDataBuilder;
        _tableViewsExportDataBuilder = tableViewsExportDataBuilder;
        _documentationRegistersExportDataBuilder = documentationRegistersExportDataBuilder;
    }

    /// <summary>
    /// The result is captured by the lambda, so it stays null if the delegate never assigns it;
    /// that case is reported as a failure with an empty reason.
    /// </summary>
    public FallibleExportDataBuildResult BuildExportData(ViewId viewId)
    {
        FallibleExportDataBuildResult? result = null;
        _repository.TryExecuteTransaction(access =>
            {
                try
                {
                    result = BuildExportDataWithinTransaction(access, viewId);
                }
                finally
                {
                    // Rollback sits in finally so it runs even when building throws, discarding
                    // anything the builders touched through the write access.
                    access.Rollback(); // Nothing is modified!
                }
            }, TransactionDescription.ApplyDwgViewTemplate);
        return result ?? FallibleExportDataBuildResult.Fail(string.Empty);
    }


    private FallibleExportDataBuildResult BuildExportDataWithinTransaction(RepositoryWriteAccess access, ViewId viewId)
    {
        // The top view must succeed first because its OwningProductName is needed for the
        // documentation registers below; its fail reason is passed through unchanged.
        if (!_singleViewExportDataBuilder.TryBuild(access, viewId, out var topViewExportData, out var failReason))
        {
            return FallibleExportDataBuildResult.Fail(failReason);
        }

        var targetView = access.GetProductView(viewId).AsReadOnly();

        var clipReferenceSourcesData = GatherValidClipReferenceSourcesData(access, targetView);
        var tableViewsExportData = _tableViewsExportDataBuilder.Build(access.ReadAccess, targetView);
        var documentationRegistersData = _documentationRegistersExportDataBuilder.Build(access.ReadAccess, targetView, topViewExportData.OwningProductName);

        var productViewExportData = new ProductViewExportData(topViewExportData, clipReferenceSourcesData, tableViewsExportData, documentationRegistersData);
        return FallibleExportDataBuildResult.Success(productViewExportData);
    }


    /// <summary>
    /// Duplicate source ids collapse in the set, and a source that fails to build is skipped
    /// silently, so the dictionary may hold fewer entries than there were references. For example,
    /// two references to view A and one with an empty source id give the set {A}. If A then fails
    /// to build, the result is empty.
    /// </summary>
    private ConstantDictionary<ViewId, SingleViewExportData> GatherValidClipReferenceSourcesData(RepositoryWriteAccess access, IReadOnlyProductView targetView)
    {
        var validClipReferenceSourceIds = targetView.GetPredefinedFacades<IViewClipReference>()
            .Where(reference => IsValidClipReference(reference))
            .Select(reference => reference.SourceViewId)
            .ToConstantSet();

        // The set count is used only as the initial capacity; the dictionary may end up smaller.
        var validClipReferenceSourceViewsBuilder = ConstantDictionary.CreateBuilder<ViewId, SingleViewExportData>(validClipReferenceSourceIds.Count);
        foreach (var validClipReferenceSourceId in validClipReferenceSourceIds)
        {
            if (_singleViewExportDataBuilder.TryBuild(access, validClipReferenceSourceId, out var validClipReferenceSourceData, out _))
            {
                validClipReferenceSourceViewsBuilder.Add(validClipReferenceSourceId, validClipReferenceSourceData);
            }
        }

        return validClipReferenceSourceViewsBuilder.MoveToConstant();
    }

    private static bool IsValidClipReference(IViewClipReference reference)
    {
        // A reference counts only if it names a source view and its base contour passes the clip
        // geometry check; either condition alone is not enough.
        return !reference.SourceViewId.IsEmpty && ClipContourGeometry.IsValidContour(reference.BaseContour.ToReadOnly());
    }
}
