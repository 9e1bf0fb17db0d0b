/*
 * Builds the drawing representation data for one product seen in one view. The router setup
 * decides which product instances, drawable families and view data reach CreateData. CreateData
 * first sorts the view's blanket objects into hidden product instances and families whose hidden
 * object is absent, and reports the hidden ones to the blanket-object cache. It then fills one
 * dictionary of cache entries keyed by untyped id, from top product instances, product drawable
 * families and view drawable families. The view families are filtered by the blanket-object
 * result, so that step must come first. The dictionary is paired with the view's document cache
 * entry.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Linq;

using Eldeza.Bim.Descriptions;
using Eldeza.CollectionsObjectPools;
using Eldeza.DataCacheControllers;
using Eldeza.DataCacheControllers.ViewDataCacheControllers;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Functional;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.GraphicRepresentation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Extensions;

namespace Eldeza.Bim.CacheControllers.GraphicRepresentation;

[ViewDataCacheController]
internal sealed class ConcurrentViewDrawingRepresentationDataCacheController : IConcurrentViewCacheController<DrawableProductDataWithViewDescription, IViewDrawingRepresentationData>
{
    public ConcurrentViewDrawingRepresentationDataCacheController(IConcurrentCacheAccess<IProductInstanceData> productInstanceDataCacheAccess,
                                                                  IConcurrentPredefinedDrawableFamilyDataCacheController drawableFamilyDataCacheController,
                                                                  IConcurrentUserDefinedBlanketObjectsOfInstanceDataCacheController userDefinedBlanketObjectsOfInstanceCacheController,
                                                                  IReadOnlyList<IConcurrentDocumentDataCacheAccess> documentDataCacheAccess)
    {
        Guard.ThrowIf.Argument.IsNull(productInstanceDataCacheAccess);
        Guard.ThrowIf.Argument.IsNull(drawableFamilyDataCacheController);
        Guard.ThrowIf.Argument.IsNull(userDefinedBlanketObjectsOfInstanceCacheController);
        Guard.ThrowIf.Argument.IsNull(documentDataCacheAccess);
        _productInstanceDataCacheAccess = productInstanceDataCacheAccess;
        _drawableFamilyDataCacheController = drawableFamilyDataCacheController;
        _userDefinedBlanketObjectsOfInstanceCacheController = userDefinedBlanketObjectsOfInstanceCacheController;
        // ToDictionary throws ArgumentException if two accesses report the same DocumentType, so
        // each document type may be served by only one access.
        _documentDataCacheAccess = documentDataCacheAccess.ToDictionary(x => x.DocumentType);
    }

    public SubscriberPriority Priority => SubscriberPriority.LowPriority;

    public IViewDrawingRepresentationData CreateData(DrawableProductDataWithViewDescription data)
    {
        // The document access is picked by the view's ViewType; see GetDocumentController for the
        // lookup rule.
        var documentController = GetDocumentController(data.ViewDescription);
        var viewDataCacheEntry = documentController.GetOrAddDataCacheEntry(data.ViewDescription);
        // The positional record struct deconstructs into the two sets in declaration order.
        var (hiddenObjects, blanketObjectsWithoutHiddenObject) = GetHiddenObjectsAndBlanketObjectsWithoutHiddenObjects(data.ProductInstanceDescriptions, data.ViewDescription.BlanketObjects.ToReadOnly());
        // Runs even when no blanket objects exist, in which case an empty hidden set is passed for
        // this view id.
        _userDefinedBlanketObjectsOfInstanceCacheController.UpdateUserDefinedBlanketObjectsObjectsForView(data.ViewDescription.Id, hiddenObjects);
        var representationsBuilder = Prisarix.Collections.WriteProtected.Constant.Dictionary.ConstantDictionary.CreateBuilder<InstanceId, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<IDrawableObjectData>>();
        AddProductInstancesData(data.TopProductInstanceDescriptions, representationsBuilder);
        AddProductDrawableFamiliesData(data.ProductDrawableFamilies.ToReadOnly(), representationsBuilder);
        // Families in blanketObjectsWithoutHiddenObject are left out here. This is the only
        // consumer of that set, which is why it must be computed before this call.
        AddViewDrawableFamiliesDataExceptBlanketObjectsWithoutHiddenObject(data.ViewDescription.DrawableFamilies.ToReadOnly(), blanketObjectsWithoutHiddenObject, representationsBuilder);
        return new ViewDrawingRepresentationData(representationsBuilder.MoveToConstant(), viewDataCacheEntry);
    }

    /// <summary>
    /// Describes the routed shape consumed by CreateData: top instances, all instances and the
    /// product, paired with the view description.
    /// </summary>
    public IViewDescriptionRouter<DrawableProductDataWithViewDescription> ConfigureRouter(IRepositoryDescriptionRouterWithNoneData router)
    {
        Guard.ThrowIf.Argument.IsNull(router);
        return router.ForProducts<IProductWithDrawableFamiliesDescription>()
                     .With<IAnyProductInstanceDescription>(selector => selector.SelectTopInstances<IAnyProductInstanceDescription>())
                     .With<IAnyProductInstanceDescription>(selector => selector.SelectInstances<IAnyProductInstanceDescription>())
                     .ForViews<IViewWithDrawableFamiliesAndBlanketObjectsDescription>()
                     .SelectLightweight<DrawableProductDataWithViewDescription>(tuple =>
                                                                                {
                                                                                    // The tuple nests as ((top instances, (instances,
                                                                                    // (_, product))), view); only the product is pulled
                                                                                    // out here, and the other parts are read through
                                                                                    // Item accessors below.
                                                                                    var ((_, (_, (_, product))), _) = tuple;
                                                                                    // A product with a DocumentationSetPresence
                                                                                    // contributes no instances: both collections become
                                                                                    // empty, while its drawable families and the view
                                                                                    // are still passed on.
                                                                                    var topDescriptions = (product.DocumentationSetPresence is null) ? tuple.Item1.Item1 : Array.Empty<IAnyProductInstanceDescription>();
                                                                                    var descriptions = (product.DocumentationSetPresence is null) ? tuple.Item1.Item2.Item1 : Array.Empty<IAnyProductInstanceDescription>();
                                                                                    return new DrawableProductDataWithViewDescription(descriptions, topDescriptions, product.DrawableFamilies, tuple.Item2);
                                                                                });
    }

    /// <summary>
    /// For each blanket object, its HiddenObjectId is matched against the ids of the given product
    /// instances. Example: instances {A, B} and blanket objects (hidden A, family F1) and (hidden
    /// C, family F2) yield hidden {A} and families without hidden object {F2}.
    /// </summary>
    private static HiddenObjectsAndBlanketObjectsWithoutHiddenObjects GetHiddenObjectsAndBlanketObjectsWithoutHiddenObjects(IReadOnlyCollection<IAnyProductInstanceDescription> productInstanceDescriptions,
                                                                                                                             ReadOnlyList<IBlanketObject> blanketObjects)
    {
        // Each blanket object adds at most one hidden id, so the blanket count bounds the set
        // size.
        var hiddenObjects = new HashSet<ProductInstanceId>(blanketObjects.Count);
        var blanketObjectsWithoutHiddenObject = new HashSet<FamilyId>();
        // With no blanket objects both sets are empty, and the pooled set is never rented.
        if (blanketObjects.Count == 0)
        {
            return new HiddenObjectsAndBlanketObjectsWithoutHiddenObjects(hiddenObjects, blanketObjectsWithoutHiddenObject);
        }

        // The pooled set is handed back when the handler is disposed at the end of the using
        // block, so it must not escape this scope.
        using (var returner = HashSetPool<ProductInstanceId>.Instance.GetHandler(out var productInstancesIds))
        {
            productInstancesIds.EnsureCapacity(productInstancesIds.Count);
            productInstancesIds.AddRange(productInstanceDescriptions.Select(d => d.Id));
            foreach (var blanketObject in blanketObjects)
            {
                var hiddenObjectId = blanketObject.HiddenObjectId;
                // A blanket object whose hidden instance is not among this product's instances
                // only records its family, never a hidden id.
                if (!productInstancesIds.Contains(hiddenObjectId))
                {
                    blanketObjectsWithoutHiddenObject.Add(blanketObject.FamilyId);
                    continue;
                }

                hiddenObjects.Add(hiddenObjectId);
            }
        }

        return new HiddenObjectsAndBlanketObjectsWithoutHiddenObjects(hiddenObjects, blanketObjectsWithoutHiddenObject);
    }

    /// <summary>
    /// Only top-level instances are added here; the full instance list is used just for the
    /// blanket-object matching.
    /// </summary>
    private void AddProductInstancesData(IReadOnlyCollection<IAnyProductInstanceDescription> topProductInstanceDescriptions,
                                         ConstantDictionary<InstanceId, IDataCacheEntry<IDrawableObjectData>>.Builder representations)
    {
        foreach (var instanceDescription in topProductInstanceDescriptions)
        {
            var instanceId = instanceDescription.Id.AsUntyped();
            var representationEntry = _productInstanceDataCacheAccess.GetOrAddDataCacheEntry(instanceId);
            // The explicit cast throws InvalidCastException at runtime if a product instance entry
            // does not implement IDataCacheEntry<IDrawableObjectData>.
            representations.Add(instanceId, (IDataCacheEntry<IDrawableObjectData>)representationEntry);
        }
    }

    /// <summary>
    /// Every product family goes through the same null-skipping helper as the view families, keyed
    /// by the family id made untyped.
    /// </summary>
    private void AddProductDrawableFamiliesData(ReadOnlyList<Presence<IDrawable>> drawableFamilies,
                                                ConstantDictionary<InstanceId, IDataCacheEntry<IDrawableObjectData>>.Builder representations)
    {
        foreach (var drawableFamily in drawableFamilies)
        {
                AddRepresentationCacheEntryIfNotNull(representations, drawableFamily.Id);
        }
    }

    private void AddViewDrawableFamiliesDataExceptBlanketObjectsWithoutHiddenObject(ReadOnlyList<Presence<IDrawable>> viewDrawableFamilies,
                                                                                    ReadOnlySet<FamilyId> blanketObjectsWithoutHiddenObject,
                                                                                    ConstantDictionary<InstanceId, IDataCacheEntry<IDrawableObjectData>>.Builder representations)
    {
        foreach (var viewDrawableFamily in viewDrawableFamilies)
        {
            // A view family is dropped only when its id belongs to a blanket object whose hidden
            // instance is absent from this product.
            if (!blanketObjectsWithoutHiddenObject.Contains(viewDrawableFamily.Id))
            {
                AddRepresentationCacheEntryIfNotNull(representations, viewDrawableFamily.Id);
            }
        }
    }

    /// <summary>
    /// Families for which the predefined family cache returns no entry are silently skipped rather
    /// than added as null.
    /// </summary>
    private void AddRepresentationCacheEntryIfNotNull(ConstantDictionary<InstanceId, IDataCacheEntry<IDrawableObjectData>>.Builder representations,
                                                          FamilyId drawableFamilyId)
    {
        var drawableFamilyDataCacheEntry = _drawableFamilyDataCacheController.GetOrAddDataCacheEntry(drawableFamilyId);
        if (drawableFamilyDataCacheEntry is not null)
        {
            // Product instance ids and family ids share one InstanceId key space through
            // AsUntyped.
            representations.Add(drawableFamilyId.AsUntyped(), (IDataCacheEntry<IDrawableObjectData>)drawableFamilyDataCacheEntry);
        }
    }

    /// <summary>
    /// The lookup keys on the view's ViewType against the DocumentType keys built in the
    /// constructor. The indexer throws KeyNotFoundException when no access was registered for that
    /// type.
    /// </summary>
    private IConcurrentDocumentDataCacheAccess GetDocumentController(IViewWithDrawableFamiliesAndBlanketObjectsDescription viewDescription)
    {
        return _documentDataCacheAccess[viewDescription.ViewType];
    }

    /// <summary>
    /// Groups the two result sets of the blanket-object sort. CreateData deconstructs it directly.
    /// </summary>
    private readonly record struct HiddenObjectsAndBlanketObjectsWithoutHiddenObjects(HashSet<ProductInstanceId> HiddenObjects, HashSet<FamilyId> BlanketObjectsWithoutHiddenObject);

    /// <summary>
    /// Supplies the per-instance entries used as representations of top product instances.
    /// </summary>
    private readonly IConcurrentCacheAccess<IProductInstanceData> _productInstanceDataCacheAccess;
    private readonly IConcurrentPredefinedDrawableFamilyDataCacheController _drawableFamilyDataCacheController;
    /// <summary>
    /// Receives, per view id, the product instances hidden by that view's blanket objects.
    /// </summary>
    private readonly IConcurrentUserDefinedBlanketObjectsOfInstanceDataCacheController _userDefinedBlanketObjectsOfInstanceCacheController;
    /// <summary>
    /// Keyed by each access's DocumentType and queried with a view's ViewType.
    /// </summary>
    private readonly IReadOnlyDictionary<Type, IConcurrentDocumentDataCacheAccess> _documentDataCacheAccess;
}
