/*
 * Assembles the data needed to export one product view to DWG: the view's own DWG settings, cache
 * entries for the product's instances (top-level and nested), the drawable families on the view
 * and on the product, and the graphic symbols and leaders produced from the view's current DWG
 * template. TryBuild resolves the product and view from the view id and builds the instance data
 * first, because the leader, graphic-symbol and template steps all look instances up in that
 * dictionary. Families are appended in a fixed order: top-level instance data, view families,
 * template leaders, template view families, then product families. A shared set builder collects
 * ids of instances that received graphic symbols; it is filled while the family sequences are
 * produced and frozen only afterwards. Template families are produced only when the view
 * references a template whose product can be read and has a single model view.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DwgViewLayoutTemplate.TemplateDataBuilder;
using Eldeza.ExportViewToDwg.BasicData;
using Eldeza.ExportViewToDwg.ExportDataBuilding.GraphicSymbolDataCreating;
using Eldeza.ExportViewToDwg.ExportDataBuilding.LeaderDataCreating;
using Eldeza.ExportViewToDwg.ExportDataBuilding.ProductInstanceGraphicDataCreating;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DwgViewTemplate.Matching;
using Eldeza.ModelsRepository.Filters;
using Eldeza.ModelsRepository.FamiliesByTemplate;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Utils.ObjectWithEveryFamily;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;
using TransformationMatrix = Prisarix.Common.ValueObjects.Common.TransformationMatrix;
using TransformationMatrixStruct = Prisarix.Common.ValueObjects.Common.TransformationMatrixStruct;
namespace Eldeza.ExportViewToDwg.ExportDataBuilding;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSingleViewExportDataBuilder : IConcurrentSingleViewExportDataBuilder
{
    /// <summary>
    /// Turns a drawable family into a cache entry; used for plain view families and for the
    /// drawable facades on the product itself.
    /// </summary>
    private readonly IConcurrentDrawableFamiliesDataCreator _drawableFamiliesDataCreator;
    /// <summary>
    /// Creates the cache entry for each top-level product instance; entries for nested instances
    /// are read from the data of these entries.
    /// </summary>
    private readonly IConcurrentProductInstanceDataCreator _productInstanceDataCreator;
    private readonly IConcurrentGraphicSymbolDataCreator _graphicSymbolDataCreator;
    private readonly IConcurrentLeaderDataCreator _leaderDataCreator;
    
    /// <summary>
    /// Yields template leader references for a view from a StateOfViewWithLeadersByTemplate; used
    /// both for the exported view and for its template view.
    /// </summary>
    private readonly IConcurrentLeaderByLeaderTemplateCreator _leaderByLeaderTemplateCreator;
    private readonly IConcurrentFamilyByViewTemplateCreator _familyByTemplateCreator;
    private readonly IConcurrentGraphicalLayoutSelector _graphicalLayoutSelector;
    private readonly IConcurrentDwgViewTemplateByProductProvider _templateDataProvider;
    private readonly IProductTraverser _productTraverser;
    /// <summary>
    /// Family filters passed to every top-level product instance creation.
    /// </summary>
    private readonly ConstantList<IFamilyFilter> _familyFilters;

    /// <summary>
    /// Rejects null for every dependency before storing any of them; the filter list is kept as a
    /// ConstantList.
    /// </summary>
    public ConcurrentSingleViewExportDataBuilder(
        IConcurrentDrawableFamiliesDataCreator drawableFamiliesDataCreator,
        IConcurrentProductInstanceDataCreator productInstanceDataCreator,
        IConcurrentGraphicSymbolDataCreator graphicSymbolDataCreator,
        IConcurrentGraphicalLayoutSelector graphicalLayoutSelector,
        IConcurrentDwgViewTemplateByProductProvider templateDataProvider,
        IProductTraverser productTraverser,
        IReadOnlyList<IFamilyFilter> familyFilters,
        IConcurrentLeaderDataCreator leaderDataCreator,
        IConcurrentFamilyByViewTemplateCreator familyByTemplateCreator,
        IConcurrentLeaderByLeaderTemplateCreator leaderByLeaderTemplateCreator)
    {
        Guard.ThrowIf.Argument.IsNull(leaderByLeaderTemplateCreator);
        Guard.ThrowIf.Argument.IsNull(familyByTemplateCreator);
        Guard.ThrowIf.Argument.IsNull(leaderDataCreator);
        Guard.ThrowIf.Argument.IsNull(familyFilters);
        Guard.ThrowIf.Argument.IsNull(productTraverser);
        Guard.ThrowIf.Argument.IsNull(templateDataProvider);
        Guard.ThrowIf.Argument.IsNull(graphicalLayoutSelector);
        Guard.ThrowIf.Argument.IsNull(drawableFamiliesDataCreator);
        Guard.ThrowIf.Argument.IsNull(productInstanceDataCreator);
        Guard.ThrowIf.Argument.IsNull(graphicSymbolDataCreator);

        _drawableFamiliesDataCreator = drawableFamiliesDataCreator;
        _productInstanceDataCreator = productInstanceDataCreator;
        _graphicSymbolDataCreator = graphicSymbolDataCreator;
        _graphicalLayoutSelector = graphicalLayoutSelector;
        _templateDataProvider = templateDataProvider;
        _productTraverser = productTraverser;
        _leaderDataCreator = leaderDataCreator;
        _familyByTemplateCreator = familyByTemplateCreator;
        _leaderByLeaderTemplateCreator = leaderByLeaderTemplateCreator;
        _familyFilters = familyFilters.ToConstantList();
    }

    /// <summary>
    /// Returns false with a localized message only when the product or the view cannot be read.
    /// Otherwise it returns true with data, even when some graphic symbols fail to build, since
    /// those are simply left out; a view missing a required DWG facade throws instead of returning
    /// false.
    /// </summary>
    public bool TryBuild(
        RepositoryWriteAccess access,
        ViewId viewId,
        [MaybeNullWhen(false)] out SingleViewExportData data, out string errorMessage)
    {
        // Outputs are set up front so both early returns leave data null; on success errorMessage
        // stays empty.
        data = null;
        errorMessage = string.Empty;

        // The owning product is found through the model id carried inside the view id.
        var productId = viewId.DataObjectId.ModelId;
        if (!access.ReadAccess.TryGetProduct(productId, out var product))
        {
            errorMessage = Resources.Strings.CannotAccessProduct;
            return false;
        }

        if (!product.TryGetModelView(viewId, out var productView))
        {
            errorMessage = Resources.Strings.CannotAccessProductView;
            return false;
        }

        // Throws if the view lacks a view path, DWG view parameters or space DWG view parameters.
        var drawableProductViewData = GetSpaceDwgViewData(productView, product.Id);

        var productInstancesWithUserDefinedLayers = GetUserDefinedProductInstanceLayers(productView);

        var productInstDataBuilder = ConstantSet.CreateBuilder<ProductInstanceId>();
        var familiesDataBuilder = ConstantList.CreateBuilder<IDataCacheEntry<IDrawableObjectData>>();
        // Instance data must exist before the family steps below, which take
        // AllProductInstanceDatas to resolve the instances that symbols and leaders refer to.
        var productInstanceDatas = GetProductInstanceDatas(access.ReadAccess, productView, product);

        // The order of these AddRange calls fixes the order of entries in the exported family
        // list. GetViewFamiliesDatas records graphic-symbol instance ids only while its sequence
        // is enumerated, and GetTemplateViewFamilies records them during its call, so
        // productInstDataBuilder is moved to a constant only after all of these have been added.
        familiesDataBuilder.AddRange(productInstanceDatas.TopLevelProductInstanceDatas);
        familiesDataBuilder.AddRange(GetViewFamiliesDatas(access.ReadAccess, productView, productInstanceDatas.AllProductInstanceDatas, productInstDataBuilder));
        familiesDataBuilder.AddRange(GetLeadersByTemplate(access, productView, productInstanceDatas.AllProductInstanceDatas));
        familiesDataBuilder.AddRange(GetTemplateViewFamilies(access, product, productView, productInstanceDatas.AllProductInstanceDatas, productInstDataBuilder));
        familiesDataBuilder.AddRange(GetProductFamiliesDatas(access.ReadAccess, product));

        data = new SingleViewExportData(
            product.GetProductName(),
            drawableProductViewData,
            familiesDataBuilder.MoveToConstant(),
            productInstancesWithUserDefinedLayers,
            productInstDataBuilder.MoveToConstant(),
            productInstanceDatas.ProductInstanceNames);

        return true;
    }

    /// <summary>
    /// Maps instances to the layer names given by the view's IProductInstanceUserDefinedLayer
    /// facades. TryAdd keeps the first name when the same instance appears in more than one facade.
    /// </summary>
    private static ConstantDictionary<ProductInstanceId, string> GetUserDefinedProductInstanceLayers(IReadOnlyProductView view)
    {
        var instanceToUserDefinedLayerMapping = ConstantDictionary.CreateBuilder<ProductInstanceId, string>();
        var userDefinedLayerNames = view.GetPredefinedFacades<IProductInstanceUserDefinedLayer>();
        foreach (var userDefinedLayerName in userDefinedLayerNames)
        {
            instanceToUserDefinedLayerMapping.TryAdd(userDefinedLayerName.ProductInstanceId, userDefinedLayerName.LayerName);
        }

        return instanceToUserDefinedLayerMapping.MoveToConstant();
    }

    /// <summary>
    /// Iterator, so nothing runs until the result is enumerated. The state holds the view's
    /// template leader references and a predicate that tests whether an instance id is in the built
    /// instance data; each reference the creator yields becomes a leader cache entry resolved
    /// against that same dictionary.
    /// </summary>
    private IEnumerable<IDataCacheEntry<IDrawableObjectData>> GetLeadersByTemplate(
        IRepositoryAccess connection, IReadOnlyProductView productView, ConstantDictionary<ProductInstanceId, IDataCacheEntry<IProductInstanceData>> productInstanceDatas)
    {
        var stateOfProductViewWithLeadersByTemplate = new StateOfViewWithLeadersByTemplate(
            productView.GetPredefinedFacades<ITemplateLeaderReference>().ToList(),
            productInstanceDatas.ContainsKey);

        foreach (var templateLeaderReference in _leaderByLeaderTemplateCreator.CreateWithBasicTemplateProductValidation(
                     connection,
                     productView.Id,
                     stateOfProductViewWithLeadersByTemplate))
        {
            yield return _leaderDataCreator.Create(templateLeaderReference, connection.ReadAccess, productInstanceDatas);
        }
    }

    /// <summary>
    /// Returns an empty sequence when the view has no current DWG template facade, when the
    /// template product cannot be read, or when the template product does not yield a single model
    /// view; otherwise the template families are built at once, not lazily.
    /// </summary>
    private IEnumerable<IDataCacheEntry<IDrawableObjectData>> GetTemplateViewFamilies(
        IRepositoryAccess access, IReadOnlyProduct product, IReadOnlyProductView productView, ConstantDictionary<ProductInstanceId, IDataCacheEntry<IProductInstanceData>> productInstanceDatas, ConstantSet<ProductInstanceId>.Builder productInstancesWithGraphicSymbols)
    {
        if (!productView.TryGetPredefinedFacade<ICurrentDwgViewTemplate>(out var currentDwgViewTemplate))
        {
            return Enumerable.Empty<IDataCacheEntry<IDrawableObjectData>>();
        }

        var templateProductId = currentDwgViewTemplate.TemplateProductId;
        
        if (!access.ReadAccess.TryGetProduct(templateProductId, out var templateProduct))
        {
            return Enumerable.Empty<IDataCacheEntry<IDrawableObjectData>>();
        }

        if (!templateProduct.ModelViewsRead.TryGetSingle(out var templateView))
        {
            return Enumerable.Empty<IDataCacheEntry<IDrawableObjectData>>();
        }

        return GetTemplateDWGViewFamilies(access, product, productView, templateProduct, templateView, productInstanceDatas, productInstancesWithGraphicSymbols);
    }
    

    /// <summary>
    /// The template-leader state here uses the template view's leader references and a predicate
    /// that accepts only the template product's direct nested instances. After that the creation
    /// context is prepared, the family-by-template creator produces symbols and leaders, and these
    /// are wrapped as cache entries.
    /// </summary>
    private List<IDataCacheEntry<IDrawableObjectData>> GetTemplateDWGViewFamilies(IRepositoryAccess access, IReadOnlyProduct product, IReadOnlyProductView productView, IReadOnlyProduct templateProduct, IReadOnlyProductView templateView, ConstantDictionary<ProductInstanceId, IDataCacheEntry<IProductInstanceData>> productInstanceDatas, ConstantSet<ProductInstanceId>.Builder productInstancesWithGraphicSymbols)
    {
        var templateProductInstIds = GetTopLevelNestedProductInstances(access.ReadAccess, templateView.Id.ModelId);
        var stateOfTemplateViewWithLeadersByTemplate = new StateOfViewWithLeadersByTemplate(
            templateView.GetPredefinedFacades<ITemplateLeaderReference>().ToList(), templateProductInstIds.Contains);
        _leaderByLeaderTemplateCreator.CreateWithBasicTemplateProductValidation(
            access, templateView.Id, stateOfTemplateViewWithLeadersByTemplate);
        var familyByTemplateCreationContext = PrepareFamilyByTemplateCreationContext(
            access,
            product,
            productView,
            templateProduct,
            templateView,
            productInstanceDatas,
            stateOfTemplateViewWithLeadersByTemplate);

        var creationResult =
            _familyByTemplateCreator.Create(access, familyByTemplateCreationContext);

        return WrapFamiliesByTemplateWithCacheEntries(access, productInstanceDatas, productInstancesWithGraphicSymbols, creationResult);
    }

    /// <summary>
    /// Draws on both views: the two exclusion sets and the camera transform come from the exported
    /// view, a document scale from each view, plus the ids of exported instances, the instances
    /// with matched graphical layouts, and the template view's own graphic symbols and leaders.
    /// </summary>
    private FamilyByTemplateCreationContext PrepareFamilyByTemplateCreationContext(
        IRepositoryAccess access, IReadOnlyProduct product, IReadOnlyProductView productView, IReadOnlyProduct templateProduct, IReadOnlyProductView templateView,
        ConstantDictionary<ProductInstanceId, IDataCacheEntry<IProductInstanceData>> productInstanceDatas,
        StateOfViewWithLeadersByTemplate stateOfTemplateViewWithLeadersByTemplate)
    {
        var leaderProductInstsBlacklist = GetGraphicSymbolsBlacklist(productView);
        var graphSymbolMappingProductInstBlacklist = GetLeadersBlacklist(productView);
        var cameraTransformation = GetCameraTransformation(productView);
        // Each view falls back to a scale of 1 when it has no DWG view parameters, so a template
        // without them is treated as scale 1 whatever the exported view uses.
        var initialDocumentScale = GetDocumentScaleOrSingleUnit(productView);
        var templateDocumentScale = GetDocumentScaleOrSingleUnit(templateView);
        var stateOfTemplateView =
            new ViewWithCurrentDwgTemplateState(
                templateProduct.Id,
                initialDocumentScale,
                cameraTransformation,
                graphSymbolMappingProductInstBlacklist,
                leaderProductInstsBlacklist,
                productInstanceDatas.Keys.ToConstantSet());

        // The template data is used only to match graphical layouts for the product's instances.
        var template = _templateDataProvider.GetViewTemplate(templateProduct);

        return new FamilyByTemplateCreationContext(
            GatherProductInstanceWithAttachedLayoutIds(access, product, template),
            productView.Id,
            templateView.Id,
            stateOfTemplateView,
            templateDocumentScale,
            templateView.GetPredefinedFamilies<IGraphicSymbol>(),
            templateView.GetPredefinedFamilies<ILeaderBase>(),
            stateOfTemplateViewWithLeadersByTemplate);
    }

    /// <summary>
    /// Graphic symbols come first and leaders after them, so the capacity is their combined count.
    /// A symbol is kept, and its hidden object id recorded in the shared set, only when TryCreate
    /// succeeds; every leader yields an entry.
    /// </summary>
    private List<IDataCacheEntry<IDrawableObjectData>> WrapFamiliesByTemplateWithCacheEntries(
        IRepositoryAccess access,
        ConstantDictionary<ProductInstanceId, IDataCacheEntry<IProductInstanceData>> productInstanceDatas,
        ConstantSet<ProductInstanceId>.Builder productInstancesWithGraphicSymbols,
        FamilyByViewTemplateCreationResult familyByViewTemplateCreationResult)
    {
        var result = new List<IDataCacheEntry<IDrawableObjectData>>(
            familyByViewTemplateCreationResult.Leaders.Count + familyByViewTemplateCreationResult.GraphicSymbols.Count);
        foreach (var symbol in familyByViewTemplateCreationResult.GraphicSymbols)
        {
            if (_graphicSymbolDataCreator.TryCreate(
                    symbol,
                    access.ReadAccess,
                    productInstanceDatas,
                    out var symbolData))
            {
                result.Add(symbolData);
                productInstancesWithGraphicSymbols.Add(symbol.HiddenObjectId);
            }
        }

        foreach (var leaderData in familyByViewTemplateCreationResult.Leaders)
        {
            result.Add(_leaderDataCreator.Create(
                leaderData,
                access.ReadAccess,
                productInstanceDatas));
        }

        return result;
    }

    // Lists product instance with matched graphic layout identifiers - these layout identifiers are listed on the requested template view.
    private List<ProductInstanceWithAttachedLayoutIds> GatherProductInstanceWithAttachedLayoutIds(IRepositoryAccess access, IReadOnlyProduct product, DwgViewLayoutTemplate.ViewDesignTemplate template)
    {
        var targetInstancesWithMatchedLayoutIds = new List<ProductInstanceWithAttachedLayoutIds>();
        // Every branch returns VisitNestedNodes, so the whole product tree is walked: nodes that
        // are not product instances, or that have no matched layout, are passed over but their
        // children are still visited. Results keep pre-order, a parent before its children.
        var controlFlowController = new PreOrderTraverseFlowController(composition =>
        {
            if (composition is not IReadOnlyProductInstance targetProductInstance)
            {
                return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
            }

            if (!TryGetMatchedGraphicalLayoutId(access.ReadAccess, targetProductInstance.Id, template, out var matchedGraphicalLayoutId))
            {
                return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
            }

            targetInstancesWithMatchedLayoutIds.Add(new ProductInstanceWithAttachedLayoutIds(targetProductInstance.Id, matchedGraphicalLayoutId));

            return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
        });
        _productTraverser.PreorderTraversal(product, controlFlowController);

        return targetInstancesWithMatchedLayoutIds;
    }

    /// <summary>
    /// Fails with ProductInstanceId.Empty when the instance cannot be loaded with all of its
    /// families. Otherwise the layout selector is asked, keyed by the generated id of the
    /// instance's data object, and the id in the selection result is returned when it has one.
    /// </summary>
    private bool TryGetMatchedGraphicalLayoutId(
        IRepositoryReadAccess readConnection, ProductInstanceId productInstanceId, DwgViewLayoutTemplate.ViewDesignTemplate template, out ProductInstanceId layoutId)
    {
        if (!RemoteProductInstanceWithEveryFamily.TryCreate(
                new RepositoryReadConnectionAdapter(readConnection), productInstanceId, out var productInstanceWithEveryFamily))
        {
            layoutId = ProductInstanceId.Empty;
            return false;
        }

        var selectionResult = _graphicalLayoutSelector.SelectGraphicalLayout(productInstanceWithEveryFamily, productInstanceId.DataObjectId.GeneratedId, template);
        if (!selectionResult.TryGetSelectedGraphicalLayoutId(out layoutId))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Falls back to a scale of 1 when the view has no DWG view parameters family, so a positive
    /// scale is returned either way.
    /// </summary>
    private static PositiveScalar GetDocumentScaleOrSingleUnit(IReadOnlyProductView targetView)
    {
        ReadOnlyViewPredefinedFamily<IDwgViewParameters> dwgViewParameters = default;
        if (!targetView.TryGetPredefinedFamily(out dwgViewParameters))
        {
            return ValueObjectsAccess.PositiveScalar.CreateOrThrow(1);
        }

        return dwgViewParameters.Facade().DocumentScale;
    }

    /// <summary>
    /// Ids of instances the view excludes from leaders applied by the view template.
    /// </summary>
    private static ConstantSet<ProductInstanceId> GetLeadersBlacklist(IReadOnlyProductView productView)
    {
        return productView
            .GetPredefinedFacades<IProductInstanceExcludeFromApplyingLeadersByViewTemplate>()
            .ToConstantSet(i => i.ProductInstanceId);
    }

    /// <summary>
    /// Union of the objects hidden by blanket objects and the instances excluded from template
    /// graphic symbols; both kinds land in one set.
    /// </summary>
    private static ConstantSet<ProductInstanceId> GetGraphicSymbolsBlacklist(IReadOnlyProductView productView)
    {
        var builder = ConstantSet.CreateBuilder<ProductInstanceId>();
        var predefinedInstancesWithHiddenObjects = productView.GetPredefinedFacades<IBlanketObject>();
        builder.AddRange(predefinedInstancesWithHiddenObjects.Select(b => b.HiddenObjectId));
        var userDefinedInstancesWithHiddenObjects = productView.GetPredefinedFacades<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate>();
        foreach (var hiddenObject in userDefinedInstancesWithHiddenObjects)
        {
            builder.Add(hiddenObject.ProductInstanceId);
        }

        return builder.MoveToConstant();
    }

    /// <summary>
    /// Identity when the view has no isometric parameters; otherwise the view's projection matrix,
    /// converted from its struct form to the return type.
    /// </summary>
    private static TransformationMatrix GetCameraTransformation(IReadOnlyProductView productView)
    {
        ReadOnlyViewPredefinedFamily<IIsometricDwgViewParameters> isometricDwgViewParameters = default;
        if (!productView.TryGetPredefinedFamily(out isometricDwgViewParameters))
        {
            return TransformationMatrix.Identity;
        }

        TransformationMatrixStruct transformationMatrix = isometricDwgViewParameters.Facade().ProjectionTransformationMatrix.Matrix;
        return transformationMatrix;
    }

    /// <summary>
    /// Creates entries for top-level instances that carry space graphic model families, then walks
    /// breadth-first through their nested data to index every entry by id. Example: top-level A
    /// holding B and C, with B holding D, is indexed in the order A, B, C, D. Entries whose data
    /// cannot be read are still indexed, but their children are not reached.
    /// </summary>
    private ProductInstanceDataCreatingResult GetProductInstanceDatas(
        IRepositoryReadAccess connection,
        IReadOnlyProductView targetView,
        IReadOnlyProduct product)
    {
        // Приводим продукты к продукт-инстансам.
        var allProductInstanceDatas = ConstantDictionary.CreateBuilder<ProductInstanceId, IDataCacheEntry<IProductInstanceData>>();

        var productInstanceNames = ConstantDictionary.CreateBuilder<ProductInstanceId, string>();

        var topLevelProductInstanceDatas = new List<IDataCacheEntry<IProductInstanceData>>();

        // Only direct nested instances are checked here; an instance without ISpaceGraphicModel
        // families is skipped together with everything nested inside it.
        foreach (var productInstance in product.NestedInstances)
        {
            if (!productInstance.ContainsPredefinedFamilies<ISpaceGraphicModel>())
            {
                continue;
            }

            // Names are recorded only for these top-level instances, not for nested ones found by
            // the walk below.
            productInstanceNames.TryAdd(productInstance.Id, productInstance.GetProductInstanceName());
            topLevelProductInstanceDatas.Add(
                _productInstanceDataCreator.Create(
                    connection,
                    productInstance,
                    targetView,
                    _familyFilters));
        }

        var queue = new Queue<IDataCacheEntry<IProductInstanceData>>(topLevelProductInstanceDatas);
        while (queue.TryDequeue(out var instanceData))
        {
            // The key is built from the entry's own id, and the entry is indexed before its data
            // is read.
            allProductInstanceDatas.Add(new ProductInstanceId(instanceData.Id), instanceData);
            if (!instanceData.TryGetData(out var productInstanceData))
            {
                continue;
            }

            foreach (var nestedInstanceData in productInstanceData.NestedInstancesData.ToReadOnly())
            {
                queue.Enqueue(nestedInstanceData);
            }
        }

        return new ProductInstanceDataCreatingResult(
            allProductInstanceDatas.MoveToConstant(),
            topLevelProductInstanceDatas,
            productInstanceNames.MoveToConstant());
    }

    /// <summary>
    /// Uses the drawable facades attached to the product itself rather than to the view; the
    /// sequence is lazy.
    /// </summary>
    private IEnumerable<IDataCacheEntry<IDrawableObjectData>> GetProductFamiliesDatas(
        IRepositoryReadAccess connection, IReadOnlyProduct product)
    {
        return product.GetPredefinedFacades<IDrawable>()
            .Select(
                family => _drawableFamiliesDataCreator
                    .Create(family, connection));
    }

    /// <summary>
    /// Routes each drawable facade of the view to a matching creator. The graphic-symbol test runs
    /// first, so a family that is also a leader is handled as a symbol. A symbol's hidden object id
    /// is recorded before TryCreate, so it stays in the set even when no data is produced; failed
    /// symbols return null and SelectNotNull drops them. Recording happens only while the returned
    /// sequence is enumerated.
    /// </summary>
    private IEnumerable<IDataCacheEntry<IDrawableObjectData>> GetViewFamiliesDatas(
        IRepositoryReadAccess readConnection,
        IReadOnlyProductView productView,
        ConstantDictionary<ProductInstanceId, IDataCacheEntry<IProductInstanceData>> productInstanceDatas,
        ConstantSet<ProductInstanceId>.Builder productInstancesWithGraphicSymbols)
    {
        IDataCacheEntry<IDrawableObjectData>? DrawablePredicateSelector(IDrawable family)
        {
            if (family is IGraphicSymbol graphicSymbol)
            {
                productInstancesWithGraphicSymbols.Add(graphicSymbol.HiddenObjectId);

                return !_graphicSymbolDataCreator.TryCreate(graphicSymbol, readConnection,
                    productInstanceDatas, out var familyData)
                    ? null
                    : familyData;
            }

            if (family is ILeaderBase leader)
            {
                return _leaderDataCreator.Create(leader, readConnection, productInstanceDatas);
            }

            return _drawableFamiliesDataCreator.Create(family, readConnection);
        }

        return productView.GetPredefinedFacades<IDrawable>().SelectNotNull(DrawablePredicateSelector);
    }

    /// <summary>
    /// Wraps the view's DWG settings in a cacheless entry keyed by the view id. The view path, DWG
    /// view parameters and space DWG view parameters are required and throw when missing; isometric
    /// parameters are optional and null when absent. The category hierarchy is always empty here.
    /// </summary>
    private static IDataCacheEntry<ISpaceDwgViewData> GetSpaceDwgViewData(
        IReadOnlyProductView productView, ProductId productId)
    {
        return CachelessDataCacheEntry.FromData<ISpaceDwgViewData>(
            productView.Id.AsUntyped(),
            new SpaceDwgViewData(
                productView.GetPredefinedFacadeOrThrow<IViewPath>(),
                new CategoryHierarchy(ConstantList<CategoryName>.Empty),
                productId,
                productView.GetPredefinedFacades<IViewDocumentFilter>().ToList(),
                productView.GetPredefinedFacadeOrThrow<IDwgViewParameters>(),
                productView.GetPredefinedFacadeOrThrow<ISpaceDwgViewParameters>(),
                GetPredefinedFacadeOrNull<IIsometricDwgViewParameters>(productView)));
    }

    /// <summary>
    /// Returns null instead of throwing when the view has no facade of this type.
    /// </summary>
    private static TFacade? GetPredefinedFacadeOrNull<TFacade>(IReadOnlyProductView productView)
        where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        return productView.TryGetPredefinedFacade<TFacade>(out var data) ? data : default(TFacade);
    }

    /// <summary>
    /// Direct nested instances only, not deeper levels; an unreadable product gives an empty set,
    /// so the predicate built from it accepts no instance.
    /// </summary>
    private static ConstantSet<ProductInstanceId> GetTopLevelNestedProductInstances(IRepositoryReadAccess readAccess, ModelId productId)
    {
        return readAccess.TryGetProduct(productId, out var product)
            ? product!.NestedInstances.ToConstantSet(i => i.Id)
            : ConstantSet<ProductInstanceId>.Empty;
    }

    /// <summary>
    /// AllProductInstanceDatas holds both top-level and nested entries, while
    /// TopLevelProductInstanceDatas and ProductInstanceNames cover only the top-level instances
    /// that passed the space graphic model check.
    /// </summary>
    private readonly record struct ProductInstanceDataCreatingResult(
        ConstantDictionary<ProductInstanceId, IDataCacheEntry<IProductInstanceData>>
            AllProductInstanceDatas,
        IEnumerable<IDataCacheEntry<IProductInstanceData>> TopLevelProductInstanceDatas,
        ConstantDictionary<ProductInstanceId, string> ProductInstanceNames);
}
