/*
 * Clones a set of repository objects into a destination product and reports the ids of the clones.
 * A request passes through fixed stages: resolve the destination product and the optional source
 * and destination views, then look up each source object. The preprocessor picks which objects and
 * instance values are cloneable, ICloner clones them, and the postprocessor runs on that same
 * cloneable set with the resulting clone map. A failed product or view lookup ends the request
 * with no cloning and no ids, while missing source objects are skipped.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ServerUtils.CloningPostprocessing;
using Eldeza.ServerUtils.CloningPreprocessing;
using Prisarix.Collections.WriteProtected.Constant.List;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.ServerUtils.Cloning;
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SpaceObjectCloneService : ISpaceObjectCloneService {
    /// <summary>
    /// Shared empty result for early exits; the public CloneAndGetObjects copies it into a fresh
    /// list.
    /// </summary>
    private static readonly IEnumerable<InstanceId> EmptyClonedObjects = Enumerable.Empty<InstanceId>();

    private readonly IConcurrentCloneSourcesPreprocessor _cloneSourcesPreprocessor;
    private readonly ICloner _cloner;
    private readonly IConcurrentClonedObjectsPostProcessor _clonedObjectsPostProcessor;

    public SpaceObjectCloneService(
        IConcurrentCloneSourcesPreprocessor cloneSourcesPreprocessor,
        ICloner cloner,
        IConcurrentClonedObjectsPostProcessor clonedObjectsPostProcessor) {
        Guard.ThrowIf.Argument.IsNull(cloneSourcesPreprocessor);
        Guard.ThrowIf.Argument.IsNull(cloner);
        Guard.ThrowIf.Argument.IsNull(clonedObjectsPostProcessor);

        _cloneSourcesPreprocessor = cloneSourcesPreprocessor;
        _cloner = cloner;
        _clonedObjectsPostProcessor = clonedObjectsPostProcessor;
    }

    /// <summary>
    /// Runs the whole pipeline and discards the ids; cloning still happens because only the final
    /// id enumeration is deferred.
    /// </summary>
    public void CloneObjects(RepositoryWriteAccess connection, CloningMultipleObjectsInfo cloningInfo) =>
        CloneAndGetObjects(connection.GetCloningRepositoryAccess(), cloningInfo);

    /// <summary>
    /// ToList forces the deferred id lookup against the clone map before returning.
    /// </summary>
    public List<InstanceId> CloneAndGetObjects(RepositoryWriteAccess connection, CloningMultipleObjectsInfo cloningInfo) =>
        CloneAndGetObjects(connection.GetCloningRepositoryAccess(), cloningInfo).ToList();

    /// <summary>
    /// Not an iterator itself, so every stage up to the return runs at once; only
    /// GetClonedObjectIds yields lazily.
    /// </summary>
    private IEnumerable<InstanceId> CloneAndGetObjects(ICloningRepositoryAccess connection, CloningMultipleObjectsInfo cloningInfo) {
        if (!TryGetDestinationProduct(cloningInfo, connection, out var destinationProduct))
            return EmptyClonedObjects;
        // Views are checked only after the product is found, because the destination view is
        // looked up inside that product.
        if (!ValidateAndResolveDestinationView(cloningInfo, destinationProduct, out var destinationView))
            return EmptyClonedObjects;
        if (!ValidateAndResolveSourceView(cloningInfo, connection.ReadAccess, out var sourceView))
            return EmptyClonedObjects;

        var cloneSources = GetCloneSources(connection, cloningInfo);
        var clonedViewContext = new ViewsCloningContext(sourceView, destinationView);
        var preparedDataForCloning = new CloningMultipleObjectsData(cloneSources, destinationProduct, clonedViewContext);

        // From here on the preprocessed set, not the raw sources, drives cloning, postprocessing
        // and the returned ids.
        var (cloneableObjects, cloneableInstanceValues) = _cloneSourcesPreprocessor.Preprocess(preparedDataForCloning, connection.ReadAccess);
        var cloneMap = _cloner.CloneToModel(
            connection,
            destinationProduct,
            cloneableObjects.ToConstantList(static s => s.RepositoryObject),
            cloneableInstanceValues);

        // Postprocessing gets the same view context as preprocessing, but only the objects judged
        // cloneable.
        var preparedDataForPostprocessing = new CloningMultipleObjectsData(cloneableObjects, destinationProduct, clonedViewContext);
        _clonedObjectsPostProcessor.PostProcess(preparedDataForPostprocessing, cloneMap, connection);
        return GetClonedObjectIds(cloneableObjects, cloneMap);
    }

    private static bool TryGetDestinationProduct(CloningMultipleObjectsInfo cloningInfo, ICloningRepositoryAccess connection, [MaybeNullWhen(false)] out IProduct destinationProduct) =>
        connection.TryGetRootObject(cloningInfo.DestinationProduct, out destinationProduct);

    /// <summary>
    /// A missing destination view id succeeds with a null view; an id the product doesn't know
    /// fails the whole request.
    /// </summary>
    private static bool ValidateAndResolveDestinationView(CloningMultipleObjectsInfo cloningInfo, IProduct destinationProduct, out IProductView? destinationView) {
        if (!cloningInfo.DestinationViewId.HasValue) {
            destinationView = null;
            return true;
        }
        return destinationProduct.TryGetModelView(cloningInfo.DestinationViewId.Value, out destinationView);
    }

    private static bool ValidateAndResolveSourceView(CloningMultipleObjectsInfo cloningInfo, IRepositoryReadAccess connection, out IReadOnlyProductView? sourceView) {
        if (!cloningInfo.SourceViewId.HasValue) {
            sourceView = null;
            return true;
        }
        return connection.TryGetProductView(cloningInfo.SourceViewId.Value, out sourceView);
    }

    /// <summary>
    /// Keeps the order of cloningInfo.Sources. For example, with three sources where the second is
    /// not found, the result holds the first and third, each with its own transformation.
    /// </summary>
    private static ConstantList<CloneSourceWithTransformation> GetCloneSources(ICloningRepositoryAccess connection, CloningMultipleObjectsInfo cloningInfo) {
        var cloneSourcesCount = cloningInfo.Sources.Count;
        var cloneSources = ConstantList.CreateBuilder<CloneSourceWithTransformation>(cloneSourcesCount);
        foreach (var (sourceId, transformation) in cloningInfo.Sources) {
            var sourceIdUntyped = sourceId.AsUntyped();
            if (!connection.TryGetObject(sourceIdUntyped, out var sourceObject))
                continue;
            cloneSources.Add(new CloneSourceWithTransformation(sourceObject.AsReadOnly(), transformation));
        }
        return cloneSources.MoveToConstant();
    }

    /// <summary>
    /// Ids follow the order of the cloneable list, and sources with no clone in the map are left
    /// out, so the count can be lower than the input.
    /// </summary>
    private static IEnumerable<InstanceId> GetClonedObjectIds(ConstantList<CloneSourceWithTransformation> cloneSources, ICloneMap cloneMap) {
        foreach (var (read, _) in cloneSources) {
            if (!cloneMap.TryGetClone<IReadWriteRepositoryObject>(read, out var clone))
                continue;
            yield return clone.Id;
        }
    }
}
