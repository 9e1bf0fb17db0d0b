/*
 * Places a graphic symbol as a block in a CAD drawing view and works out where it goes and how
 * large it is drawn. InvalidateCadPartsInner turns the symbol path into a block table record id.
 * DwgOut and DwgIn save and load that id as a hard pointer, and grip creation depends on it.
 * InitTransformationMatricesFromProductInstance fills the placement and scaling matrices that
 * TryGetTransformation later returns; until then both stay identity. The target extent comes from
 * one of two walks over the bound instance tree, both of which skip instances filtered out of this
 * view: a depth-first walk that gathers exactly two connection points, or a breadth-first walk
 * that gathers a bounding box.
 */
namespace Eldeza.CadViewDocuments;

#nullable enable

using System.Diagnostics.CodeAnalysis;

using Eldeza.CadViewDocuments.BoundingBoxProviders;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Layers;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelRepository.CommonFamilyHelpers;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;

using Prisarix.Collections;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.ValueObjects.Common;

public sealed partial class ElementGraphicSymbolViewRepresentation : GraphicSymbolViewRepresentation<IElementGraphicSymbolData>
{
    /// <summary>
    /// Key under which the block table record id is written and read back; DwgIn and DwgOut must
    /// use the same string.
    /// </summary>
    private const string BlockTableRecordHardPointerName = "GraphicSymbolId";
    private readonly IConcurrentGraphicSymbolPartsProvider _graphicSymbolPartsProvider;
    private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;
    private readonly IConcurrentGraphicSymbolSpecificLayerSettings _graphicSymbolSpecificLayerSettings;
    private readonly IConcurrentProductInstanceWithGraphicSymbolTransformationProvider _productInstanceWithGraphicSymbolTransformationProvider;
    private readonly IConcurrentGraphicFamilyBoundingBoxProvider _boundingBoxProvider;
    private readonly IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider _concurrentGraphicSymbolTransformationProvider;
    private readonly IConcurrentOrderedConnectionPointsProvider _orderedConnectionPointsProvider;
    /// <summary>
    /// Stays Null while no symbol path is set, and GetGraphicSymbolGripPoints returns no grips in
    /// that state.
    /// </summary>
    private ObjectId _blockTableRecordId = ObjectId.Null;
    /// <summary>
    /// Both matrices start as identity, so reads made before
    /// InitTransformationMatricesFromProductInstance runs yield identity.
    /// </summary>
    private TransformationMatrixStruct _scalingMatrix = TransformationMatrixStruct.Identity;
    private TransformationMatrixStruct _transformation = TransformationMatrixStruct.Identity;

    internal ElementGraphicSymbolViewRepresentation(
        IConcurrentEventPublisher eventPublisher, 
        IDataCacheEntry<IElementGraphicSymbolData> meshDataModel,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData,
        IConcurrentGraphicSymbolPartsProvider graphicSymbolPartsProvider,
        IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator,
        IConcurrentGraphicSymbolSpecificLayerSettings graphicSymbolSpecificLayerSettings,
        IConcurrentProductInstanceWithGraphicSymbolTransformationProvider productInstanceWithGraphicSymbolTransformationProvider,
        IConcurrentGraphicFamilyBoundingBoxProvider boundingBoxProvider,
        IConcurrentGraphicSymbolResizeToMatchConnectionPointsTransformationProvider concurrentGraphicSymbolTransformationProvider,
        IConcurrentOrderedConnectionPointsProvider connectionPointsProvider) 
        : base(eventPublisher, meshDataModel, dwgViewData)
    {
        // Every dependency is checked for null before any field is stored.
        Guard.ThrowIf.Argument.IsNull(connectionPointsProvider);
        Guard.ThrowIf.Argument.IsNull(concurrentGraphicSymbolTransformationProvider);
        Guard.ThrowIf.Argument.IsNull(boundingBoxProvider);
        Guard.ThrowIf.Argument.IsNull(productInstanceWithGraphicSymbolTransformationProvider);
        Guard.ThrowIf.Argument.IsNull(graphicSymbolSpecificLayerSettings);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(meshDataModel);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(graphicSymbolPartsProvider);
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);

        _graphicSymbolPartsProvider = graphicSymbolPartsProvider;
        _scalingMatrixCalculator = scalingMatrixCalculator;
        _graphicSymbolSpecificLayerSettings = graphicSymbolSpecificLayerSettings;
        _productInstanceWithGraphicSymbolTransformationProvider = productInstanceWithGraphicSymbolTransformationProvider;
        _boundingBoxProvider = boundingBoxProvider;
        _concurrentGraphicSymbolTransformationProvider = concurrentGraphicSymbolTransformationProvider;
        _orderedConnectionPointsProvider = connectionPointsProvider;
    }

    /// <summary>
    /// Each of these three properties falls back to a default when no data slice is loaded: an
    /// empty path, no resizing, and MatchObjectDimensions.
    /// </summary>
    public string GraphicSymbolPath => DataCacheSlice?.GraphicSymbolPath ?? string.Empty;

    public bool ResizeToFit => DataCacheSlice?.ResizeToFit ?? false;

    public GraphicSymbolResizeMode ResizeMode => DataCacheSlice?.ResizeMode ?? GraphicSymbolResizeMode.MatchObjectDimensions;

    /// <summary>
    /// Always succeeds and hands out the cached placement matrix, which is identity until the
    /// matrices are initialised.
    /// </summary>
    protected override bool TryGetTransformation(out TransformationMatrix transformation)
    {
        transformation = _transformation;

        return true;
    }

    protected override void InvalidateCadPartsInner(CadController cadController)
    {
        // Without a data slice the previous block table record id is kept unchanged.
        if (DataCacheSlice is null)
        {
            return;
        }

        var graphicSymbolPath = DataCacheSlice.GraphicSymbolPath;

        // An empty path clears the id, which later suppresses grips and makes DwgOut write a Null
        // pointer.
        if (string.IsNullOrEmpty(graphicSymbolPath))
        {
            _blockTableRecordId = ObjectId.Null;

            return;
        }

        // The provider reuses an existing block record for this path or creates one. It draws it
        // on the GraphicSymbol layer with the current projection flag and passes the
        // symbol-specific layer settings as a callback.
        _blockTableRecordId = _graphicSymbolPartsProvider.GetOrAddBlockTableRecord(
            cadController, graphicSymbolPath, GetShowProjection(), Layer.GraphicSymbol, 
            _graphicSymbolSpecificLayerSettings.ApplyLayerSettings);
    }

    public override void DwgIn(IIdReader idReader)
    {
        Guard.ThrowIf.Argument.IsNull(idReader);

        // When the loaded drawing carries no pointer under the key, the current id is kept rather
        // than reset.
        if (idReader.TryGetHardPointer(BlockTableRecordHardPointerName, out var id))
        {
            _blockTableRecordId = id;
        }
    }

    public override void DwgOut(IIdWriter idWriter)
    {
        Guard.ThrowIf.Argument.IsNull(idWriter);

        // The id is written even when it is Null.
        idWriter.AddHardPointer(BlockTableRecordHardPointerName, _blockTableRecordId);
    }

    /// <summary>
    /// Returns object snap points for one entity inside the symbol block.
    /// </summary>
    private static IReadOnlyList<CadPoint3D> GetEntityOsnapPoints(OpenCadObjectService openCadObjectService, ObjectId id,
        OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint,
        CadMatrix3D worldToDisplayTransformation)
    {
        // Wipeout entities contribute no snap points; the cookie disposes the opened wipeout when
        // this block exits.
        if (openCadObjectService.TryOpen<IDbWipeout>(id, OpenMode.ForRead, out var wipeoutEntity))
        {
            using var disposable = wipeoutEntity.ToCookie();

            return Array.Empty<CadPoint3D>();
        }

        // Ids that cannot be opened as entities yield an empty list instead of failing.
        if (openCadObjectService.TryOpen<ICadDbEntity>(id, OpenMode.ForRead, out var cadObject) == false)
        {
            return Array.Empty<CadPoint3D>();
        }

        using var cookie = cadObject.ToCookie();

        // Proxy entities also yield no points; any other entity computes them from the snap mode,
        // the pick and last points and the display transform.
        return cadObject.IsAProxy() 
            ? Array.Empty<CadPoint3D>() 
            : cadObject.GetOsnapPoints(
                osnapMode, gsSelectionMark, pickPoint, lastPoint, worldToDisplayTransformation);
    }

    protected override IEnumerable<ICustomGripData> GetGraphicSymbolGripPoints(EntityController entityController,
        TransformationMatrix ownerTransformation)
    {
        // A symbol with no block record has nothing to grab.
        if (_blockTableRecordId.IsNull)
        {
            return Enumerable.Empty<ICustomGripData>();
        }

        var id = this.Id.AsUntyped();

        // The general grip at index 0 moves the whole symbol from its translation point. It is
        // prepended so it comes before every sub-entity grip.
        var generalGrip = new DefaultCustomGripData(
            new InstanceGrip(id, 0, Transformation.Translation, GripMode.Translation),
            GraphicSymbolGripDataTraits.Instance);

        var subEntitiesGrips = GetSubEntitiesGrips(entityController.OpenCadObjectService, id);

        return subEntitiesGrips.Prepend(generalGrip);
    }

    /// <summary>
    /// Computes both cached matrices for one bound product instance. The placement matrix positions
    /// the symbol; the scaling matrix maps the unscaled symbol box onto the real instance extent.
    /// </summary>
    private void InitTransformationMatricesFromProductInstance(
        IElementGraphicSymbolData graphicSymbolData,
        BoundingBox3D graphicSymbolBoundBoxWithoutScaling,
        IProductInstanceData boundProductInstanceData, 
        GraphicController graphicController)
    {
        var productInstanceTransformation = TransformationMatrix.Identity;

        TransformationMatrix alignedRepresentationTransformation;

        BoundingBox3D realInstanceBoundingBox;

        // Connection-point mode is used only when the provider can centre on the gathered points.
        // Short-circuit evaluation means the points are not even gathered in other modes. If the
        // provider fails, the else branch runs and overwrites the bounding box from the out
        // argument.
        if (graphicSymbolData.ResizeMode == GraphicSymbolResizeMode.MatchConnectionPoints
            && _concurrentGraphicSymbolTransformationProvider.TryGetConnectionPointsCenterTransformation(
                GetConnectionPoints(boundProductInstanceData), out realInstanceBoundingBox, out var transformation))
        {
            alignedRepresentationTransformation = transformation;

            // Shifting by the negated centre moves the symbol's own box centre to the origin
            // before scaling; a centre of (2, 3, 0) gives a translation of (-2, -3, 0). A None box
            // leaves identity.
            if (!graphicSymbolBoundBoxWithoutScaling.IsNone())
            {
                var center = graphicSymbolBoundBoxWithoutScaling.Center();
                productInstanceTransformation = TransformationMatrixStruct.Identity.WithTranslation(
                    new Position3D(-center.X, -center.Y, -center.Z));
            }
        }
        else
        {
            realInstanceBoundingBox = GetBoundInstanceBoundingBox(
                boundProductInstanceData, graphicController);
            
            alignedRepresentationTransformation = GetAlignedNestedViewRepresentationTransformation();
        }

        // Placement multiplies the aligned transformation by the symbol's own stored
        // transformation, in this order.
        _transformation = alignedRepresentationTransformation
                          * graphicSymbolData.Transformation;

        // Scaling fits the unscaled symbol box to the real instance box, and the centring shift is
        // the right-hand factor of the product.
        _scalingMatrix = _scalingMatrixCalculator.Calculate(
            graphicSymbolBoundBoxWithoutScaling, realInstanceBoundingBox)
                         * productInstanceTransformation;
    }

    /// <summary>
    /// Walks the bound instance and its nested instances breadth-first and merges every graphic
    /// family box into one box in global coordinates.
    /// </summary>
    private BoundingBox3D GetBoundInstanceBoundingBox(
        IProductInstanceData boundInstanceData, GraphicController graphicController)
    {
        var boundingBox = BoundingBox3D.None;

        var queue = new Queue<ProductInstanceWithGlobalTransformation>();

        // The root starts from its own transformation with the third Euler angle dropped. Nested
        // instances accumulate parent times child transformation.
        queue.Enqueue(new ProductInstanceWithGlobalTransformation(
            boundInstanceData, GetBoundInstanceTransformationWithoutZAxis(boundInstanceData.Transformation)));

        while (queue.TryDequeue(out var instanceWithGlobalTransformation))
        {
            var (productInstanceData, productInstanceGlobalTransformation) = instanceWithGlobalTransformation;

            // An instance filtered out of this view is skipped together with its whole subtree,
            // because the continue happens before its nested instances are queued.
            if (productInstanceData.VisibilityByFamiliesData.TryGetData(out var visibility)
                && visibility.IsFilteredOn(new ViewId(DwgViewDataEntry.Id)))
            {
                continue;
            }

            foreach (var drawableFamilyEntry in 
                     productInstanceData.DrawableFamiliesData.ToReadOnly())
            {
                // Only graphic families contribute; entries of other family types, and those for
                // which no box can be obtained, are ignored.
                if (drawableFamilyEntry is not IDataCacheEntry<IDrawableFamilyData<IGraphic>> typedGraphicEntry)
                {
                    continue;
                }

                if (_boundingBoxProvider.TryGetBoundingBox(typedGraphicEntry, graphicController, DwgViewDataEntry, out var shift) == false)
                {
                    continue;
                }

                // Each family box is moved into the global frame before merging; if nothing
                // contributes, the result stays None.
                var globalShift = shift.TransformBy(productInstanceGlobalTransformation);

                boundingBox = boundingBox.AddBoundingBox(globalShift);
            }

            foreach (var nestedInstanceEntry in productInstanceData.NestedInstancesData.ToReadOnly())
            {
                if (nestedInstanceEntry.TryGetData(out IProductInstanceData? nestedProductInstanceData))
                {
                    queue.Enqueue(new ProductInstanceWithGlobalTransformation(
                        nestedProductInstanceData, productInstanceGlobalTransformation*nestedProductInstanceData.Transformation));
                }
            }
        }

        return boundingBox;
    }

    /// <summary>
    /// Keeps azimuth, inclination and translation, and replaces the third Euler angle with zero.
    /// </summary>
    private TransformationMatrixStruct GetBoundInstanceTransformationWithoutZAxis(
        TransformationMatrixStruct originalTransformation)
    {
        EulerAngles.Extract(originalTransformation, out var azimuth, out var inclination, out _);

        var translation = originalTransformation.Translation;

        return EulerAngles.From(azimuth, inclination, Angle.Zero).WithTranslation(translation);
    }

    private IReadOnlyList<ConnectionPointWithPosition> GetConnectionPoints(
        IProductInstanceData boundProductInstanceData)
    {
        // Without a loaded bound instance on the slice there is no root frame, so no points are
        // returned.
        if (DataCacheSlice?.BoundInstanceData.GetData() is not { } graphicSymbolBoundInstanceData)
        {
            return Array.Empty<ConnectionPointWithPosition>();
        }

        var rootTransformation = graphicSymbolBoundInstanceData.GlobalTransformationMatrix;

        // Any count other than exactly two yields an empty list.
        if (TryGatherExactlyTwoConnectionPoints(
                boundProductInstanceData, rootTransformation, out var connectionPoints) == false)
        {
            return Array.Empty<ConnectionPointWithPosition>();
        }

        // The pair is wrapped with its global positions so the provider can swap the points by
        // reference into a defined order. The reordered points are then written back into the same
        // list.
        var firstConnectionPoint = ToAdapter(connectionPoints[0]);
        var secondConnectionPoint = ToAdapter(connectionPoints[1]);

        _orderedConnectionPointsProvider.DetermineConnectionPointsOrder(
            rootTransformation, ref firstConnectionPoint, ref secondConnectionPoint);

        connectionPoints[0] = firstConnectionPoint.ConnectionPoint;
        connectionPoints[1] = secondConnectionPoint.ConnectionPoint;

        return connectionPoints;
    }

    /// <summary>
    /// Depth-first walk with a stack; each instance carries the transformation accumulated from
    /// rootTransformation downwards.
    /// </summary>
    private bool TryGatherExactlyTwoConnectionPoints(
        IProductInstanceData boundProductInstanceData, TransformationMatrix rootTransformation,
        out List<ConnectionPointWithPosition> connectionPoints)
    {
        var stack = new Stack<(IProductInstanceData, TransformationMatrixStruct)>();

        stack.Push((boundProductInstanceData, rootTransformation));

        connectionPoints = new List<ConnectionPointWithPosition>();

        while (stack.Any())
        {
            var (productInstanceData, transformation) = stack.Pop();

            if (productInstanceData.VisibilityByFamiliesData.TryGetData(out var visibility)
                && visibility.IsFilteredOn(new ViewId(DwgViewDataEntry.Id)))
            {
                continue;
            }

            foreach (var dataCacheEntry in productInstanceData.DrawableFamiliesData.ToReadOnly())
            {
                if (dataCacheEntry is not IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceConnectionPoint>>
                    connectionPointEntry)
                {
                    continue;
                }

                if (TryGetConnectionPointData(connectionPointEntry, out var connectionPointData) == false)
                {
                    // One unreadable connection point makes the whole gathering fail rather than
                    // being skipped.
                    return false;
                }

                connectionPoints.Add(new ConnectionPointWithPosition(
                    new ConnectionPointParameters(connectionPointData), transformation));

                // A third point ends the walk at once; an instance with three ports returns false
                // right after adding its third.
                if (connectionPoints.Count > 2)
                {
                    return false;
                }
            }

            foreach (var nestedInstanceData in productInstanceData.NestedInstancesData.ToReadOnly())
            {
                if (nestedInstanceData.TryGetData(out IProductInstanceData? nestedProductInstanceData))
                {
                    stack.Push((nestedProductInstanceData, transformation*nestedProductInstanceData.Transformation));
                }
            }
        }

        // Fewer than two points after the full walk also fails.
        return connectionPoints.Count == 2;
    }

    /// <summary>
    /// The adapter exposes GlobalPosition for ordering and keeps the original point so it can be
    /// taken back out after reordering.
    /// </summary>
    private static ConnectionPointAdapter<ConnectionPointWithPosition> ToAdapter(
        ConnectionPointWithPosition innerConnection)
    {
        return new ConnectionPointAdapter<ConnectionPointWithPosition>(innerConnection.GlobalPosition, innerConnection);
    }

    private bool TryGetConnectionPointData(
        IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ISpaceConnectionPoint>> connectionPointEntry,
        [NotNullWhen(true)] out ISpaceConnectionPoint? connectionPoint)
    {
        // A missing entry payload or family cache at either step gives null, and so false.
        connectionPoint = connectionPointEntry.GetData()?.FamilyCache?.GetData();

        return connectionPoint is not null;
    }

    /// <summary>
    /// Uses identity as the parent frame when no bound instance data is loaded, then lets the
    /// provider combine it with the view's projection matrix.
    /// </summary>
    private TransformationMatrixStruct GetAlignedNestedViewRepresentationTransformation()
    {
        var parentElement = TransformationMatrixStruct.Identity;

        if (DataCacheSlice is { } graphicSymbolData
            && graphicSymbolData.BoundInstanceData.TryGetData(out IBoundProductInstanceData? boundInstanceData))
        {
            parentElement = boundInstanceData.GlobalTransformationMatrix;
        }

        return _productInstanceWithGraphicSymbolTransformationProvider
            .GetProductInstanceWithGraphicSymbolTransformation(
                parentElement, DwgViewDataEntry.GetProjectionTransformationMatrix());
    }

    /// <summary>
    /// Uses the same open and skip rules as the snap point lookup: wipeouts, ids that cannot be
    /// opened and proxies give an empty list, and other entities give their grip points.
    /// </summary>
    private static ReadOnlyList<CadPoint3D> GetEntityGripPoints(OpenCadObjectService openCadObjectService,
        ObjectId id)
    {
        if (openCadObjectService.TryOpen<IDbWipeout>(id, OpenMode.ForRead, out var wipeoutEntity))
        {
            using var disposable = wipeoutEntity.ToCookie();

            return Array.Empty<CadPoint3D>();
        }

        if (openCadObjectService.TryOpen<ICadDbEntity>(id, OpenMode.ForRead, out var cadObject) == false)
        {
            return Array.Empty<CadPoint3D>();
        }

        using var cookie = cadObject.ToCookie();

        return cadObject.IsAProxy() ? Array.Empty<CadPoint3D>() : cadObject.GetGripPoints();
    }

    /// <summary>
    /// Pairs an instance with its accumulated global transformation for the breadth-first queue,
    /// and is deconstructed when dequeued.
    /// </summary>
    private readonly record struct ProductInstanceWithGlobalTransformation(
        IProductInstanceData ProductInstanceData, TransformationMatrix GlobalTransformation);
}
