/*
 * Shows a building as a block reference whose block definition is loaded from a fixed DWG file
 * under the local application data folder. InvalidateCadPartsInner gets or adds the block table
 * record and keeps its id, and DwgOut and DwgIn store and restore that id as a hard pointer keyed
 * by this representation's Id. The bounding box is read from an optional draw state and falls back
 * to BoundingBox3D.None when there is none. Grips and object snap both use only the
 * transformation's translation, and the representation reports itself as not transformable.
 */
using System.IO;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DefaultFamilyParameters;
using Eldeza.ModelRepository.CommonFamilyHelpers.GraphicSymbols;
using Eldeza.Application;
using Eldeza.CadViewEntities;
using Eldeza.ModelRepository.CommonFamilyHelpers;
using Eldeza.EventBroker;
using Eldeza.MeshGeometry;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Geometry;

namespace Eldeza.CadViewDocuments;

internal sealed class BuildingViewRepresentation : SpaceFamilyViewRepresentationWithDefaultGrips<IBuilding>
{
    private readonly IConcurrentGraphicSymbolPartsProvider _graphicSymbolPartsProvider;
    private readonly IConcurrentGraphicSymbolScalingMatrixCalculator _scalingMatrixCalculator;

    /// <summary>
    /// Fixed at construction as LocalAppDataFolder\SpecialSymbols\BuildingSymbol.dwg, so every
    /// instance loads the same symbol file.
    /// </summary>
    private readonly string _buildingDwgPath;

    /// <summary>
    /// Volatile so a reader on another thread sees the latest reference; null means no state exists
    /// and the bounding box becomes None.
    /// </summary>
    private volatile BuildingDrawState? _state;
    /// <summary>
    /// Starts as ObjectId.Null, and DwgOut writes Null if neither InvalidateCadPartsInner nor DwgIn
    /// has set it yet.
    /// </summary>
    private ObjectId _blockTableRecordId = ObjectId.Null;

    internal BuildingViewRepresentation(
        IConcurrentEventPublisher eventPublisher,
        IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<IBuilding>> familyDataCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData,
        IConcurrentGraphicSymbolPartsProvider graphicSymbolPartsProvider,
        IApplicationInformation applicationInformation,
        IConcurrentGraphicSymbolScalingMatrixCalculator scalingMatrixCalculator)
        : base(eventPublisher, familyDataCache, dwgViewData)
    {
        // The base constructor has already received these arguments; these checks still reject
        // null before any field here is assigned.
        Guard.ThrowIf.Argument.IsNull(scalingMatrixCalculator);
        Guard.ThrowIf.Argument.IsNull(applicationInformation);
        Guard.ThrowIf.Argument.IsNull(graphicSymbolPartsProvider);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(familyDataCache);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        _graphicSymbolPartsProvider = graphicSymbolPartsProvider;
        _scalingMatrixCalculator = scalingMatrixCalculator;

        _buildingDwgPath = Path.Combine(
            applicationInformation.LocalAppDataFolder,
            "SpecialSymbols",
            "BuildingSymbol.dwg");
    }

    public override bool IsTransformable => false;

    protected override void InvalidateCadPartsInner(CadController cadController)
    {
        // The provider may return an existing record for this file, so repeated invalidations can
        // reuse one block definition; the projection flag comes from the base class.
        _blockTableRecordId = _graphicSymbolPartsProvider.GetOrAddBlockTableRecord(
            cadController,
            blockDefinintionFile: _buildingDwgPath,
            showProjection: GetShowProjection(),
            defaultLayer: CadViewEntities.Layers.Layer.Unknown,
            useCacheForConsiderableSize: true);
    }

    public override void DwgIn(IIdReader idReader)
    {
        Guard.ThrowIf.Argument.IsNull(idReader);

        // If no pointer is stored under this Id's string, the current id is kept unchanged.
        if (idReader.TryGetHardPointer(Id.ToString(), out ObjectId blockTableRecordId))
        {
            _blockTableRecordId = blockTableRecordId;
        }
    }

    public override void DwgOut(IIdWriter idWriter)
    {
        Guard.ThrowIf.Argument.IsNull(idWriter);

        // The key is the same Id string that DwgIn reads, so a save and load round trip restores
        // this record id.
        idWriter.AddHardPointer(Id.ToString(), _blockTableRecordId);
    }

    protected override BoundingBox3D GetBoundBoxImpl(IBuilding familyData)
    {
        return _state?.BoundingBox ?? BoundingBox3D.None;
    }

    protected override bool TryGetGripsImpl(out ViewRepresentationGripPack grips)
    {
        // An Id with an empty context gets an empty grip pack, yet the method still returns true
        // in both branches.
        if (Id.IsContextEmpty())
        {
            grips = ViewRepresentationGripPack.Empty;
        }
        else
        {
            // The single grip, index 0, moves the instance and sits at the translation of the
            // current transformation.
            grips = new ViewRepresentationGripPack(ConstantList.Create(
                new InstanceGrip(Id.AsUntyped(), 0, Transformation.Translation, GripMode.Move)
            ));
        }

        return true;
    }

    protected override Position3D[] SubGetOsnapPointsImpl(
        EntityController entityController,
        OsnapMode osnapMode,
        GsMarker gsSelectionMark,
        Position3D pickPoint,
        Position3D lastPoint,
        TransformationMatrix viewXform,
        IBuilding familyData)
    {
        // Returns the insertion point for every snap mode; the pick point, view and selection
        // marker do not change it.
        var points = new Position3D[] { Transformation.Translation };
        return points;
    }

    private sealed record BuildingDrawState(ObjectId BlockTableRecordId, TransformationMatrixStruct Transformation, TransformationMatrixStruct ScalingMatrix, BoundingBox3D BoundingBox);
}
