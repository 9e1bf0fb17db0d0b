/*
 * Builds a new ViewRepresentationMediator for each pair of view representation and scene graphics
 * controller. The constructor receives eleven shared services, checks each with ThrowIfNull and
 * keeps them. Create then checks its three per-call arguments and passes them to the mediator
 * together with those services. Every mediator made by one factory instance therefore shares the
 * same service objects, while the lifetime, representation and controller are supplied separately
 * for each mediator.
 */
using Eldeza.CadPlatform.Drawing;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities.DebugDrawing;
using Eldeza.CadViewEntities.DrawReplacement;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.Layers;
using Eldeza.CadViewEntities.MeshDetailLevelsStoring;
using Eldeza.Projection;
using Prisarix.Common.Guard;

namespace Eldeza.CadViewEntities;

/// <summary>
/// The factory holds only readonly references set in the constructor, so one instance can serve any
/// number of Create calls without carrying state between them.
/// </summary>
[InstancePerRequest( typeof( IProjectLifetimeTag ) )]
public sealed class ViewRepresentationMediatorFactory : IFactory<IViewRepresentation, ISceneGraphicsController, IViewRepresentationMediator>
{
    private readonly IConcurrentLayerNameProvider _layerNameProvider;
    private readonly IConcurrentTextStyleToObjectIdConverter _textStyleToObjectIdConverter;
    private readonly IConcurrentDrawingProjectionProvider _drawingProjectionProvider;
    private readonly IFactory<IProductInstanceDrawReplacement<IGiWorldDraw>> _worldDrawReplacementFactory;
    private readonly IFactory<IProductInstanceDrawReplacement<IGiViewportDraw>> _viewportReplacementFactory;
    private readonly IConcurrentInstanceDetailLevelsStorage _instanceDetailLevelsStorage;
    private readonly IConcurrentSpaceRigidViewEntity2DViewOsnapManager _entity2DViewOsnapManager;
    private readonly IConcurrentPlotProjectionAwaiter _plotProjectionAwaiter;
    private readonly IConcurrentDebugDrawingService _debugDrawingService;
    private readonly IConcurrentLayerDataForDrawingReadOnlyCache _layerDataForDrawingCache;
    private readonly IConcurrentGiDrawForVisualisationCreator _giDrawForVisualisationCreator;

    /// <summary>
    /// All eleven parameters are required. Every check runs before the first assignment, so a null
    /// argument stops construction before any field is set.
    /// </summary>
    public ViewRepresentationMediatorFactory(
        IConcurrentLayerNameProvider layerNameProvider,
        IConcurrentTextStyleToObjectIdConverter textStyleToObjectIdConverter,
        IFactory<IProductInstanceDrawReplacement<IGiWorldDraw>> worldDrawReplacementFactory,
        IFactory<IProductInstanceDrawReplacement<IGiViewportDraw>> viewportReplacementFactory,
        IConcurrentInstanceDetailLevelsStorage instanceDetailLevelsStorage,
        IConcurrentSpaceRigidViewEntity2DViewOsnapManager entity2DViewOsnapManager,
        IConcurrentDrawingProjectionProvider drawingProjectionProvider,
        IConcurrentPlotProjectionAwaiter plotProjectionAwaiter,
        IConcurrentDebugDrawingService debugDrawingService,
        IConcurrentLayerDataForDrawingReadOnlyCache layerDataForDrawingCache,
        IConcurrentGiDrawForVisualisationCreator giDrawForVisualisationCreator )
    {
        // The checks run in a different order from the parameters. Which null is reported first
        // depends on this order, not on the parameter list.
        giDrawForVisualisationCreator.ThrowIfNull( nameof( giDrawForVisualisationCreator ) );
        layerDataForDrawingCache.ThrowIfNull( nameof( layerDataForDrawingCache ) );
        layerNameProvider.ThrowIfNull( nameof( layerNameProvider ) );
        debugDrawingService.ThrowIfNull( nameof( debugDrawingService ) );
        drawingProjectionProvider.ThrowIfNull( nameof( drawingProjectionProvider ) );
        entity2DViewOsnapManager.ThrowIfNull( nameof( entity2DViewOsnapManager ) );
        instanceDetailLevelsStorage.ThrowIfNull( nameof( instanceDetailLevelsStorage ) );
        textStyleToObjectIdConverter.ThrowIfNull( nameof( textStyleToObjectIdConverter ) );
        worldDrawReplacementFactory.ThrowIfNull( nameof( worldDrawReplacementFactory ) );
        viewportReplacementFactory.ThrowIfNull( nameof( viewportReplacementFactory ) );
        plotProjectionAwaiter.ThrowIfNull( nameof( plotProjectionAwaiter ) );
        _layerNameProvider = layerNameProvider;
        _textStyleToObjectIdConverter = textStyleToObjectIdConverter;
        _worldDrawReplacementFactory = worldDrawReplacementFactory;
        _viewportReplacementFactory = viewportReplacementFactory;
        _instanceDetailLevelsStorage = instanceDetailLevelsStorage;
        _entity2DViewOsnapManager = entity2DViewOsnapManager;
        _drawingProjectionProvider = drawingProjectionProvider;
        _plotProjectionAwaiter = plotProjectionAwaiter;
        _debugDrawingService = debugDrawingService;
        _layerDataForDrawingCache = layerDataForDrawingCache;
        _giDrawForVisualisationCreator = giDrawForVisualisationCreator;
    }

    /// <summary>
    /// The lifetime comes from the caller on every call rather than being held by the factory, so
    /// different mediators may receive different lifetimes.
    /// </summary>
    public IViewRepresentationMediator Create(
        ILifetime lifetime,
        IViewRepresentation representation,
        ISceneGraphicsController sceneGraphicsController )
    {
        // The three arguments are checked before the mediator is constructed, so a null input
        // leaves no mediator behind.
        sceneGraphicsController.ThrowIfNull( nameof( sceneGraphicsController ) );
        lifetime.ThrowIfNull( nameof( lifetime ) );
        representation.ThrowIfNull( nameof( representation ) );

        // Each call returns a distinct mediator. The arguments follow ViewRepresentationMediator's
        // constructor order, which differs from both the field order and the parameter order here,
        // so adding or moving a service means editing this list in step with that constructor.
        return new ViewRepresentationMediator(
            representation,
            _layerNameProvider,
            _textStyleToObjectIdConverter,
            _worldDrawReplacementFactory,
            _viewportReplacementFactory,
            lifetime,
            sceneGraphicsController,
            _instanceDetailLevelsStorage,
            _entity2DViewOsnapManager,
            _drawingProjectionProvider,
            _plotProjectionAwaiter,
            _debugDrawingService,
            _layerDataForDrawingCache,
            _giDrawForVisualisationCreator );
    }
}
