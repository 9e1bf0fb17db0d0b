/*
 * Draws a linear transport volume as a translucent blue shell. On invalidation it does one of two
 * things: it clears the draw state when the parent product instance already has a nested instance
 * with graphics, or it asks the mesh provider for a mesh keyed by the volume's profiles, sizes and
 * actual length. In the second case it stores that mesh, the volume's transformation and the
 * transformed bounding box in one immutable record. Bounding-box queries and world draw both read
 * that record, so with no record they report no box and draw nothing.
 */
using Eldeza.CadPlatform;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Представление геометрии объёмов транспортировки.
/// </summary>
internal sealed class LinearVolumeGraphicViewRepresentation : SpaceFamilyViewRepresentationBase<ILinearVolume>
{
    private readonly LinearVolumeParentProductInstanceController _parentProductInstanceController;
    private readonly ILinearVolumeMeshProvider _meshProvider;

    /// <summary>
    /// Volatile so that a thread reading the field sees the most recently published record. The
    /// record is replaced as a whole and never mutated, so mesh, transform and box always belong
    /// together. Null means there is nothing to draw.
    /// </summary>
    private volatile LinearVolumeDrawState? _state;

    internal LinearVolumeGraphicViewRepresentation(
        IConcurrentEventPublisher eventPublisher,
        IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ILinearVolume>> familyDataCacheCache,
        IDataCacheEntry<ISpaceDwgViewData> dwgViewData,
        LinearVolumeParentProductInstanceController parentProductInstanceController,
        ILinearVolumeMeshProvider meshProvider)
        : base(eventPublisher, familyDataCacheCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(meshProvider);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(familyDataCacheCache);
        Guard.ThrowIf.Argument.IsNull(parentProductInstanceController);
        _parentProductInstanceController = parentProductInstanceController;
        _meshProvider = meshProvider;
    }

    protected override void InvalidateGraphicPartsInner(GraphicController graphicController, ILinearVolume data)
    {
        Guard.ThrowIf.Argument.IsNull(data);
        // Hides the volume when the parent assembly shows nested graphics. Clearing the state
        // makes GetBoundBoxImpl return None and WorldDrawImpl draw nothing.
        if (_parentProductInstanceController.ContainsNestedProductInstanceWithGraphic())
        {
            _state = null;
            return;
        }

        var meshIdentifier = new LinearVolumeMeshIdentifier(
            data.InProfile,
            data.OutProfile,
            data.InWidth,
            data.InHeight,
            data.OutWidth,
            data.OutHeight,
            TransformationMatrixStruct.Identity,
            TransformationMatrixStruct.Identity.WithTranslation(new Position3D(Meter.Zero, Meter.Zero, data.GetActualLength().Meter)));
        // The in profile lies at the volume's origin and the out profile the actual length along its Z axis; profiles,
        // sizes and actual length together select the mesh, so volumes that match in all of them can share one mesh.
        var (mesh, originalBoundingBox) = _meshProvider.GetMesh(in meshIdentifier);

        // The provider's box is in the mesh's local coordinates. It is moved into place once here,
        // so GetBoundBoxImpl only reads the stored result.
        _state = new LinearVolumeDrawState(
            mesh,
            data.Transformation,
            originalBoundingBox.TransformBy(data.Transformation));
    }

    protected override BoundingBox3D GetBoundBoxImpl(ILinearVolume data)
    {
        return _state?.BoundingBox ?? BoundingBox3D.None;
    }

    protected override bool WorldDrawImpl(IGiWorldDraw worldDraw, EntityController entityController, EntityDrawContext drawContext,
        ILinearVolume data)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);
        // Reads the field once into a local, so a concurrent invalidation cannot swap or clear the
        // state between the null check and the drawing below.
        var localState = _state;
        if (localState == null)
        {
            return true;
        }

        // The using declarations end both the trait scope and the model-transform scope when this
        // method returns, in reverse order of creation.
        using var subEntityTraitsCookie = worldDraw.SubEntityTraits().NewTraits();
        subEntityTraitsCookie.SetColor(TransportVolumeColor);
        subEntityTraitsCookie.SetTransparency(TransportVolumeTransparency);
        // Mesh vertices stay in local space, and the volume's placement is applied as the model
        // transform rather than to each vertex.
        using var modelTransformationCookie = worldDraw.Geometry().UsingModelTransform(localState.Transformation);
        worldDraw.Geometry().Shell(localState.Mesh.Vertices, localState.Mesh.Faces);
        return true;
    }

    private sealed record LinearVolumeDrawState(Mesh.Mesh Mesh,
        TransformationMatrixStruct Transformation,
        BoundingBox3D BoundingBox);

    /// <summary>
    /// Static, so every representation shares the same color, given as red, green and blue
    /// components, and the same transparency.
    /// </summary>
    private static readonly Color TransportVolumeColor = new Color(0, 0, 255);
    private static readonly Transparency TransportVolumeTransparency = new Transparency(70);
}
