namespace Eldeza.CadViewDocuments;

using Eldeza.CadGeometryConverters;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.ValueObjects.Common;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using GraphicController = Eldeza.CadViewEntities.GraphicController;

/// <summary>
/// The drawing half of the element graphic symbol: the symbol's block, measured in its own frame, is placed by the
/// symbol's transformation and scaled onto its bound instance; its sub-entities give the grips and snap points.
/// </summary>
public sealed partial class ElementGraphicSymbolViewRepresentation
{
    /// <summary>
    /// The symbol's block drawn with both matrices: scaled onto the instance first, then placed.
    /// </summary>
    private TransformationMatrixStruct SymbolTransformation => (TransformationMatrix)_transformation * _scalingMatrix;

    /// <summary>
    /// Measures the block the CAD parts hold, places it on the bound instance (or by the symbol's own transformation
    /// where no instance data is read) and keeps the placed box as the symbol's bounds.
    /// </summary>
    protected override void InvalidateGraphicPartsInner(GraphicController graphicController)
    {
        var graphicSymbolData = DataCacheSlice!;
        var blockBoundBox = CalculateBlockBoundBox(graphicController);

        if (graphicSymbolData.NestedInstanceData.TryGetData(out IProductInstanceData? boundProductInstanceData))
        {
            InitTransformationMatricesFromProductInstance(graphicSymbolData, blockBoundBox, boundProductInstanceData, graphicController);
        }
        else
        {
            _transformation = GetAlignedNestedViewRepresentationTransformation() * graphicSymbolData.Transformation;
            _scalingMatrix = TransformationMatrixStruct.Identity;
        }

        GraphicSymbolBoundBox = blockBoundBox.TransformBy(SymbolTransformation);
    }

    protected override void DrawGraphicSymbol(IGiWorldDraw worldDraw, EntityController entityController)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        if (_blockTableRecordId.IsNull)
        {
            return;
        }

        using var transformationCookie = worldDraw.Geometry().UsingModelTransform(SymbolTransformation);
        worldDraw.TryDrawBlockTableRecord(entityController.OpenCadObjectService, _blockTableRecordId);
    }

    /// <summary>
    /// While a grip is dragged the whole symbol follows the first dragged grip's offset (in model coordinates).
    /// </summary>
    protected override void TryDrawGraphicSymbolWithShiftedGrips(IGiWorldDraw worldDraw, EntityController entityController,
        GripOffsetsProvider<ICustomGripData> gripOffsetsProvider)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        var geometry = worldDraw.Geometry();
        foreach (var (_, offset) in gripOffsetsProvider.GetOffsets(geometry.GetWorldToModelTransform()))
        {
            using var offsetCookie = geometry.UsingModelTransform(
                TransformationMatrixStruct.Identity.WithTranslation(new Position3D(offset.X, offset.Y, offset.Z)));
            DrawGraphicSymbol(worldDraw, entityController);
            return;
        }

        DrawGraphicSymbol(worldDraw, entityController);
    }

    /// <summary>
    /// The snap points of the block's entities, asked in the block's frame and brought back into the model.
    /// </summary>
    protected override IReadOnlyList<Position3D> GetGraphicSymbolOsnapPoints(EntityController entityController, OsnapMode osnapMode,
        GsMarker gsSelectionMark, Position3D pickPoint, Position3D lastPoint, in TransformationMatrixStruct worldToDisplayTransformation)
    {
        if (_blockTableRecordId.IsNull)
        {
            return [];
        }

        var symbolTransformation = SymbolTransformation;
        var toBlock = symbolTransformation.Inverse();
        var scale = (double)DwgViewDataEntry.GetDwgScaleOrDefault();
        var blockToDisplay = ((TransformationMatrixStruct)((TransformationMatrix)worldToDisplayTransformation * symbolTransformation)).ToCadMatrix(scale);
        var blockPickPoint = toBlock.Transform(pickPoint).ToCadPoint(scale);
        var blockLastPoint = toBlock.Transform(lastPoint).ToCadPoint(scale);

        var points = new List<Position3D>();
        foreach (var entityId in GetBlockEntityIds(entityController.OpenCadObjectService))
        {
            foreach (var point in GetEntityOsnapPoints(entityController.OpenCadObjectService, entityId, osnapMode, gsSelectionMark,
                         blockPickPoint, blockLastPoint, blockToDisplay))
            {
                points.Add(symbolTransformation.Transform(point.ToPoint(1.0 / scale)));
            }
        }

        return points;
    }

    /// <summary>
    /// One grip at each grip point of the block's entities, placed in the model, numbered from 1 (0 is the symbol's
    /// own move grip).
    /// </summary>
    private IEnumerable<ICustomGripData> GetSubEntitiesGrips(OpenCadObjectService openCadObjectService, InstanceId id)
    {
        var symbolTransformation = SymbolTransformation;
        var scale = 1.0 / (double)DwgViewDataEntry.GetDwgScaleOrDefault();

        var grips = new List<ICustomGripData>();
        foreach (var entityId in GetBlockEntityIds(openCadObjectService))
        {
            foreach (var point in GetEntityGripPoints(openCadObjectService, entityId))
            {
                grips.Add(new DefaultCustomGripData(
                    new InstanceGrip(id, grips.Count + 1, symbolTransformation.Transform(point.ToPoint(scale)), GripMode.Translation),
                    GraphicSymbolGripDataTraits.Instance));
            }
        }

        return grips;
    }

    private IReadOnlyList<ObjectId> GetBlockEntityIds(OpenCadObjectService openCadObjectService)
    {
        if (!openCadObjectService.TryOpen<IDbBlockTableRecord>(_blockTableRecordId, OpenMode.ForRead, out var blockTableRecord))
        {
            return [];
        }

        using var cookie = blockTableRecord.ToCookie();
        return blockTableRecord.NewIterator().ToArray();
    }

    /// <summary>
    /// The block's box in model units, in its own frame; none with no block or no geometry.
    /// </summary>
    private BoundingBox3D CalculateBlockBoundBox(GraphicController graphicController)
    {
        if (_blockTableRecordId.IsNull
            || !graphicController.OpenCadObjectService.TryOpen<IDbBlockTableRecord>(_blockTableRecordId, OpenMode.ForRead, out var blockTableRecord))
        {
            return BoundingBox3D.None;
        }

        using var cookie = blockTableRecord.ToCookie();
        return graphicController.BoundBoxCalculator.Calculate(blockTableRecord);
    }
}
