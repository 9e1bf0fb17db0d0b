/*
 * Offers at most one context-menu command for a selection in a DWG view, and marks it with a check
 * symbol when the assignment is already in place. GetSupportedContextMenuCommands passes through a
 * chain of gates: the document must map to a view, IsSupportedView must accept that view, the
 * selection must yield view representations, and every representation must resolve to a product
 * instance id through TryGetIdsFromSupportedRepresentations and TryGetProductInstanceId. If any
 * gate fails, no command is yielded. Derived classes supply the command name, the assignment to
 * check, the group, the name and the label.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadProjectDemo.Commands.AssignmentByViewTemplate.CadCommandBuilders;

internal abstract class FamilyByViewTemplateAssignPossibilityCadCommandBuilder : IGroupedCommandBuilder
{
    /// <summary>
    /// For each view and product instance, reports whether Assignment is already applied, which
    /// decides whether the label gets the check symbol.
    /// </summary>
    private readonly IConcurrentViewTemplateAssignmentChecker _assignmentChecker;
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    /// <summary>
    /// View data is keyed by the untyped view id. It supplies ShowProjection and the id of the
    /// product the view belongs to.
    /// </summary>
    private readonly IConcurrentDataCache<ISpaceDwgViewData> _documentDataCache;
    /// <summary>
    /// Product data is keyed by the untyped product id. Its category hierarchy is used to rule out
    /// template products.
    /// </summary>
    private readonly IConcurrentDataCache<IProductData> _productDataCache;

    protected abstract string CadCommandName { get; }
    protected abstract ViewTemplateAssignment Assignment { get; }
    public abstract string Group { get; }

    public abstract string Name { get; }

    protected FamilyByViewTemplateAssignPossibilityCadCommandBuilder(
        IConcurrentViewTemplateAssignmentChecker assignmentChecker,
        IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
        IConcurrentDataCache<ISpaceDwgViewData> documentDataCache,
        IConcurrentDataCache<IProductData> productDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(productDataCache);
        Guard.ThrowIf.Argument.IsNull(documentDataCache);
        Guard.ThrowIf.Argument.IsNull(documentContainer);
        Guard.ThrowIf.Argument.IsNull(assignmentChecker);

        _assignmentChecker = assignmentChecker;
        _documentContainer = documentContainer;
        _documentDataCache = documentDataCache;
        _productDataCache = productDataCache;
    }

    public IEnumerable<MenuCommand> GetSupportedContextMenuCommands(
        ConstantList<ObjectSelectionItem> objectSelectionItems,
        MenuCommandDocumentParameters parameters)
    {
        // The method is an iterator, so this guard and every check below run only when the caller
        // starts enumerating, not when the method is called.
        Guard.ThrowIf.Argument.IsStructNotInitialized(objectSelectionItems.IsValid);

        if (!_documentContainer.TryGetViewId(parameters.DwgId, out var viewId))
            yield break;

        if (!IsSupportedView(viewId))
            yield break;

        if (!SelectionUtils.TryGetAnyLevelViewRepresentations<IViewRepresentation>(
                objectSelectionItems,
                out var viewRepresentations))
            yield break;

        // A single representation that cannot be resolved suppresses the command for the whole
        // selection; the item is not simply skipped.
        if (!TryGetIdsFromSupportedRepresentations(viewRepresentations, out var productInstanceIds))
            yield break;

        // This is true only when every instance is already applied. For example, three instances
        // with two applied gives false and no check symbol. An empty id list gives true.
        var anyInstanceIsApplied = productInstanceIds.All(productInstanceId
            => _assignmentChecker.IsAlreadyApplied(
                Assignment,
                viewId,
                productInstanceId));
        var checkSymbol = anyInstanceIsApplied
            ? SpecialSymbols.CheckSymbol
            : string.Empty;

        yield return new MenuCommand(
            CadCommandName,
            GetCommandLabel(checkSymbol),
            Resources.Strings.LeadersAndGraphicSymbolsByViewTemplate);
    }

    /// <summary>
    /// Gets SpecialSymbols.CheckSymbol when every selected instance is already applied, and an
    /// empty string otherwise.
    /// </summary>
    protected abstract string GetCommandLabel(string checkSymbol);

    /// <summary>
    /// Returns false when the view data, the product data or its category hierarchy is missing.
    /// Otherwise the view must show a projection and its product must not be in the template
    /// category.
    /// </summary>
    private bool IsSupportedView(ViewId viewId)
    {
        if (!_documentDataCache.TryGetCachedData(viewId.AsUntyped(), out var viewData))
            return false;

        if (!_productDataCache.TryGetCachedData(viewData.ProductId.AsUntyped(), out var productData)
            || !productData.CategoryHierarchy.TryGetData(out var hierarchy))
            return false;

        return viewData.ShowProjection && !hierarchy.HasCategory(BuiltInCategories.Template);
    }

    /// <summary>
    /// Works all-or-nothing: the first representation without an id returns false and leaves ids at
    /// default. On success exactly one id is added per representation, which is why the builder is
    /// sized to the count.
    /// </summary>
    private static bool TryGetIdsFromSupportedRepresentations(
        ReadOnlyList<IViewRepresentation> viewRepresentations,
        out ConstantList<ProductInstanceId> ids)
    {
        ids = default;

        var builder = ConstantList.CreateBuilder<ProductInstanceId>(viewRepresentations.Count);

        foreach (var viewRepresentation in viewRepresentations)
        {
            if (!TryGetProductInstanceId(viewRepresentation, out var productInstanceId))
                return false;

            builder.Add(productInstanceId);
        }

        ids = builder.MoveToConstant();

        return true;
    }

    /// <summary>
    /// ProductInstanceViewRepresentation is tested first, so its own id wins even if it also
    /// carries a bound instance. A bound instance counts only when its id is valid, and any other
    /// type fails.
    /// </summary>
    private static bool TryGetProductInstanceId(
        IViewRepresentation viewRepresentation,
        out ProductInstanceId productInstanceId)
    {
        productInstanceId = default;

        if (viewRepresentation is ProductInstanceViewRepresentation spaceViewRepresentation)
        {
            productInstanceId = spaceViewRepresentation.Id.GetProductInstanceId();
            return true;
        }

        if (viewRepresentation is IViewRepresentationWithBoundInstance viewRepresentationWithBoundInstance)
        {
            var boundProductInstanceId = viewRepresentationWithBoundInstance.GetBoundProductInstanceId();

            if (!boundProductInstanceId.IsValid())
                return false;

            productInstanceId = boundProductInstanceId.Value;
            return true;
        }

        return false;
    }
}
