/*
 * Subscribes a project-scoped drawing-data cache controller to a repository description router. It
 * watches three chains: views that have a current DWG view template, products that carry a DWG
 * view template, and leader template products. For each chain, Do sends the controller a new state
 * snapshot when matching data changes. OnDataStopSatisfying tells the controller to forget the
 * entry, or refresh it, once the data no longer matches. The static helpers turn view and template
 * descriptions into immutable state records built from id sets, id lists, document scale and a
 * projection matrix.
 */
using System;
using System.Collections.Generic;
using Eldeza.Bim.Descriptions;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Bim.CacheControllers;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDwgViewTemplateRepositoryDescriptionRouterSubscriber :
    IConcurrentRepositoryDescriptionRouterSubscriber
{
    /// <summary>
    /// This is the only state; every callback registered in Subscribe forwards to this controller.
    /// </summary>
    private readonly IConcurrentDrawingDataByDwgViewTemplateCacheController _drawingDataByDwgViewTemplateCacheController;

    public ConcurrentDwgViewTemplateRepositoryDescriptionRouterSubscriber(
        IConcurrentDrawingDataByDwgViewTemplateCacheController drawingDataByDwgViewTemplateCacheController)
    {
        Guard.ThrowIf.Argument.IsNull(drawingDataByDwgViewTemplateCacheController);
        _drawingDataByDwgViewTemplateCacheController = drawingDataByDwgViewTemplateCacheController;
    }

    public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);

        // The data is a tuple of (set of all product instance ids, view). The lightweight filter
        // drops views whose current template product id is empty, so views with no selected
        // template never reach the controller.
        var routerForViewsWithDwgTemplate = router.ForProducts<IAnyProductDescription>()
		      .With(selector => selector.SelectInstances<IAnyProductInstanceDescription>())
		      .Select(data => data.Item1.ToConstantSet(instance => instance.Id))
		      .ForViews<IViewForAddingObjectsByViewTemplateDescription>()
		      .WhereLightweight(data => !data.Item2.CurrentDwgViewTemplate.TemplateProductId.IsEmpty());

        // This fires when a view leaves the filtered chain, for example when its template is
        // cleared. The raw id is wrapped as a ViewId so the controller can drop its cached entry.
        routerForViewsWithDwgTemplate.OnDataStopSatisfying(
               id => _drawingDataByDwgViewTemplateCacheController.ForgetViewWithCurrentDwgTemplate(new ViewId(id)));

        // Item2 is the view. Its id keys the entry, and the whole tuple is turned into a state
        // snapshot.
        routerForViewsWithDwgTemplate.Do(data => _drawingDataByDwgViewTemplateCacheController
				          .OnViewWithCurrentDwgTemplateChanged(data.Item2.Id, ToViewWithCurrentDwgTemplateState(data)));

        var routerForDwgViewTemplateProduct = router.ForProducts<IProductWithDwgViewTemplateDescription>();
        // A product that no longer matches the DWG-template product description is forgotten by
        // its ProductId.
        routerForDwgViewTemplateProduct.OnDataStopSatisfying(
               id => _drawingDataByDwgViewTemplateCacheController.ForgetDwgTemplateProduct(new ProductId(id)));

        // Each template product is paired with its top-level instances and its template DWG view.
        // The data shape is ((instances, (None, product)), view), so Item1.Item2.Item2 is the
        // product.
        routerForDwgViewTemplateProduct.With(selector => selector.SelectTopInstances<IAnyProductInstanceDescription>())
                                       .ForViews<ITemplateDwgViewDescription>()
                                       .Do(data => _drawingDataByDwgViewTemplateCacheController.OnDwgTemplateProductChanged(
                                               new ProductId(data.Item1.Item2.Item2.Id), ToDwgTemplateProductState(data)));
	
        var routerForLeaderTemplateProduct =
            router.ForProducts<ILeaderTemplateProductDescriptionWithEveryFamilyPresence>();
        
        // A change and a disappearance both call the same method with only the model id. The
        // controller therefore reacts per model, not per product.
        routerForLeaderTemplateProduct.Do(data => _drawingDataByDwgViewTemplateCacheController.
                                                      OnLeaderTemplateProductChanged(data.Item2.Id.ModelId));
        
        routerForLeaderTemplateProduct.OnDataStopSatisfying(id => _drawingDataByDwgViewTemplateCacheController.
                                                                            OnLeaderTemplateProductChanged(id.ModelId));
    }        

    /// <summary>
    /// The graphic symbol and leader ids are kept as ordered lists. Leader references are passed
    /// through unchanged, and the top-level instances become an id set.
    /// </summary>
    private static DwgTemplateProductState ToDwgTemplateProductState(
        ((IReadOnlyCollection<IAnyProductInstanceDescription>, (None, IProductWithDwgViewTemplateDescription)), ITemplateDwgViewDescription)
            data)
    {
        return new DwgTemplateProductState(
            data.Item2.Id,
            data.Item2.GraphicSymbols.ToConstantList(
                g => g.Id),
            data.Item2.Leaders.ToConstantList(
                l => l.Id),
            data.Item2.TemplateLeaderReferences,
            data.Item1.Item1.ToConstantSet(p => p.Id),
            data.Item2.DwgViewParameters.DocumentScale);
    }

    private static ViewWithCurrentDwgTemplateState ToViewWithCurrentDwgTemplateState(
        (ConstantSet<ProductInstanceId>, IViewForAddingObjectsByViewTemplateDescription) data)
    {
        // This id is never empty here, because the filter in Subscribe has already removed views
        // without a template.
        var selectedDwgTemplateId = data.Item2.CurrentDwgViewTemplate.TemplateProductId;
        // These are the instance ids excluded from leader application. Graphic-symbol exclusions
        // are gathered separately below.
        var leaderProductExcludesFromApplyingLeaderDescription =
            data.Item2.ProductInstanceExcludeFromApplyingLeadersByViewTemplates.ToConstantSet(
                e => e.ProductInstanceId);
        var excludedProductInstanceIdsFromSettingLeaderProductDescription =
            GetExcludesFromGraphicSymbol(data.Item2);

        return new ViewWithCurrentDwgTemplateState(
            selectedDwgTemplateId,
            data.Item2.DwgViewParameters.DocumentScale,
            GetProjectionTransformationMatrix(data.Item2),
            leaderProductExcludesFromApplyingLeaderDescription,
            excludedProductInstanceIdsFromSettingLeaderProductDescription,
            data.Item1);
    }

    private static TransformationMatrixStruct GetProjectionTransformationMatrix(
        IViewForAddingObjectsByViewTemplateDescription viewForAddingObjectsByViewTemplateDescription)
    {
        // Views without isometric parameters get the identity matrix, so non-isometric views need
        // no special case downstream.
        return viewForAddingObjectsByViewTemplateDescription.IsometricDwgViewParameters?.ProjectionTransformationMatrix.Matrix ?? TransformationMatrixStruct.Identity;
    }

    private static ConstantSet<ProductInstanceId> GetExcludesFromGraphicSymbol(
        IViewForAddingObjectsByViewTemplateDescription viewDescription)
    {
        // The capacity is the sum of both source counts, for example 3 excludes plus 2 blanket
        // objects gives 5. The set may end up smaller if an id appears in both lists.
        var builder = ConstantSet.CreateBuilder<ProductInstanceId>(
            GetTotalCountOfProductInstancesAvoidingTemplateGraphicSymbols(viewDescription));
        
        SelectAndAddProductInstanceIds<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate>(
            builder, viewDescription.ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates,
            e => e.ProductInstanceId);

        // Blanket objects add the id of the object they hide, so hidden objects are excluded from
        // graphic symbols too.
        SelectAndAddProductInstanceIds<IBlanketObject>(
            builder, viewDescription.BlanketObjects,
            e => e.HiddenObjectId);
        
        // The builder is finished into the immutable set that goes into the view state.
        return builder.MoveToConstant();
    }

    private static void SelectAndAddProductInstanceIds<TSource>(
        ConstantSet<ProductInstanceId>.Builder setBuilder, IReadOnlyList<TSource> sourceList,
        Func<TSource, ProductInstanceId> idSelector)
    {
        foreach (var item in sourceList.ToReadOnly())
        {
            setBuilder.Add(idSelector(item));
        }
    }

    private static int GetTotalCountOfProductInstancesAvoidingTemplateGraphicSymbols(
        IViewForAddingObjectsByViewTemplateDescription viewDescription)
    {
        // Each list's Count is read directly, so this only sizes the builder and does not change
        // the result.
        return viewDescription.ProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplates.Count +
                viewDescription.BlanketObjects.Count;
    }
}
