/*
 * Hands out graphic details controllers for each CAD viewport and each clip reference viewport,
 * and graphic state controllers for each instance. CAD viewport and instance controllers are
 * created on first request and cached in concurrent dictionaries, so later requests for the same
 * key get the stored object. Clip reference controllers live in a separate scoped registry, which
 * can also remove them. Object state controllers read from both viewport collectors. Reset reaches
 * only the cached CAD viewport controllers.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ModelsRepository.DataProvider;
using Guard;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class SceneGraphicsController : IResettableSceneGraphicsController
{
    /// <summary>
    /// Maps a CAD viewport id to its details controller; this class only adds entries and never
    /// removes them.
    /// </summary>
    private readonly ConcurrentDictionary<nuint, IConcurrentResettableGraphicDetailsController>
        _viewportDetailsControllers = new();

    /// <summary>
    /// Maps an instance id to its state controller; this cache also only grows.
    /// </summary>
    private readonly ConcurrentDictionary<InstanceId, IConcurrentObjectGraphicStateController>
        _objectGraphicDetailsControllerCache = new();

    private readonly IConcurrentResettableCadViewportsInformationCollector _cadViewportsInformationCollector;

    private readonly IConcurrentViewportsInformationCollector<ClipReferenceViewportKey>
        _clipReferenceViewportsInformationCollector;

    private readonly ConcurrentScopedDetailsControllerRegistry _clipReferenceControllers;

    private readonly DetailsControllerInitializer _detailsControllerInitializer;

    public SceneGraphicsController(ILifetime lifetime,
        IConcurrentSceneObjectsController sceneObjectsController,
        IConcurrentResettableCadViewportsInformationCollector cadViewportsInformationCollector,
        IConcurrentViewportsInformationCollector<ClipReferenceViewportKey> clipReferenceViewportsInformationCollector,
        IFactory<IConcurrentSceneObjectsController, IViewportInformationSink,
            IConcurrentResettableGraphicDetailsController> graphicDetailsControllerFactory,
        IConcurrentExceptionLogger exceptionLogger)
    {
        ThrowIf.Argument.IsNull(cadViewportsInformationCollector);
        ThrowIf.Argument.IsNull(clipReferenceViewportsInformationCollector);
        ThrowIf.Argument.IsNull(graphicDetailsControllerFactory);
        ThrowIf.Argument.IsNull(lifetime);
        ThrowIf.Argument.IsNull(sceneObjectsController);
        ThrowIf.Argument.IsNull(exceptionLogger);
        SceneObjectsController = sceneObjectsController;
        _cadViewportsInformationCollector = cadViewportsInformationCollector;
        _clipReferenceViewportsInformationCollector = clipReferenceViewportsInformationCollector;

        // The dependencies are bundled into one record so the static GetOrAdd factory can take
        // them as an argument instead of capturing this instance.
        _detailsControllerInitializer = new DetailsControllerInitializer(graphicDetailsControllerFactory, lifetime,
            SceneObjectsController, _cadViewportsInformationCollector);

        _clipReferenceControllers = new ConcurrentScopedDetailsControllerRegistry(
            clipReferenceViewportsInformationCollector, lifetime, sceneObjectsController,
            graphicDetailsControllerFactory, exceptionLogger);
    }

    public IConcurrentSceneObjectsController SceneObjectsController { get; }

    public IConcurrentReadOnlyViewportsInformationCollector<nuint> CadViewportsInformationCollector =>
        _cadViewportsInformationCollector;

    public IConcurrentReadOnlyViewportsInformationCollector<ClipReferenceViewportKey>
        ClipReferenceViewportsInformationCollector => _clipReferenceViewportsInformationCollector;


    public IConcurrentGraphicDetailsController ProvideDetailsController(nuint viewportId)
    {
        // Runs on every call, whether or not a controller is already cached, so the viewport is
        // ensured in the collector before any controller for it is returned.
        _cadViewportsInformationCollector.EnsureContains(viewportId);

        // Under contention ConcurrentDictionary may run the factory more than once for one id, but
        // only one result is stored and every caller gets that one; any extra controllers are
        // dropped.
        return _viewportDetailsControllers.GetOrAdd(viewportId, static (id, initializer) =>
        {
            // Each controller gets a sink bound to its own viewport id and the shared CAD
            // collector.
            var new_controller = initializer.Factory.Create(initializer.Lifetime, initializer.SceneController,
                new ViewportInformationSink<nuint>(id, initializer.CadViewportsInformationCollector));

            return new_controller;
        }, _detailsControllerInitializer);
    }

    public IConcurrentObjectGraphicStateController ProvideObjectGraphicStateController(InstanceId id)
    {
        return _objectGraphicDetailsControllerCache.GetOrAdd(id,
            static (_, collectors) =>
            {
                ImmutableObjectGraphicDetailsController
                    immutableObjectGraphicDetailsController = new ImmutableObjectGraphicDetailsController();
                return new ConcurrentMultiViewportObjectGraphicStateController(
                    collectors.Item1,
                    collectors.Item2,
                    immutableObjectGraphicDetailsController);
            },
            (CadViewportsInformationCollector, ClipReferenceViewportsInformationCollector));
    }

    public void ResetTrackedViews(IReadOnlySet<nuint> actualViewIds)
    {
        ThrowIf.Argument.IsNull(actualViewIds);
        // Only the collector's tracked views change; controllers cached for views no longer listed
        // stay in _viewportDetailsControllers.
        _cadViewportsInformationCollector.ResetTrackedViews(actualViewIds);
    }

    public IConcurrentGraphicDetailsController ProvideClipReferenceDetailsController(ClipReferenceViewportKey key)
    {
        return _clipReferenceControllers.Provide(key);
    }

    public void RemoveClipReferenceDetailsController(ClipReferenceViewportKey key)
    {
        _clipReferenceControllers.Remove(key);
    }

    public void Reset()
    {
        // Values is a snapshot taken here, so a controller created for a new viewport while this
        // loop runs is not reset.
        foreach (IConcurrentResettableGraphicDetailsController detailsController in _viewportDetailsControllers.Values)
        {
            detailsController.Reset();
        }
    }

    /// <summary>
    /// Fields match the Create arguments used in ProvideDetailsController, in the same order,
    /// except for the sink, which is built for each viewport.
    /// </summary>
    private sealed record DetailsControllerInitializer(
        IFactory<IConcurrentSceneObjectsController, IViewportInformationSink, IConcurrentResettableGraphicDetailsController
        > Factory,
        ILifetime Lifetime,
        IConcurrentSceneObjectsController SceneController,
        IConcurrentViewportsInformationCollector<nuint>
            CadViewportsInformationCollector);
}
