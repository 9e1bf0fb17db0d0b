/*
 * Draws single-point ventilation equipment as a sphere sized by the equipment's equivalent
 * diameter. On invalidation the subclass supplies the diameter, it is scaled to a radius, and the
 * shared tessellator turns that radius into a mesh. WorldDrawInner draws the mesh as a shell under
 * the family's transformation, and GetBoundBoxImpl boxes a cube of the same radius.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadVentilationView;

internal abstract class
    VentilationEquipmentWithOnePointViewRepresentation<T> : VentilationEquipmentForCalculationsViewRepresentation<T> where T : class, ISpaceDrawable
{
    private readonly ISphereTessellator _sphereTessellator;
    /// <summary>
    /// Starts empty, so drawing before the first invalidation emits a shell with no faces.
    /// </summary>
    private Mesh.Mesh _mesh = Mesh.Mesh.Empty;
    /// <summary>
    /// Scales the diameter down to a radius, so a 0.4 m diameter gives 0.4 × 0.05 = 0.02 m.
    /// </summary>
    private const double EquivalentDiameterToRadiusScale = 0.05;

    protected VentilationEquipmentWithOnePointViewRepresentation(IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<T>> dataCache, IDataCacheEntry<ISpaceDwgViewData> dwgViewData, ISphereTessellator sphereTessellator) : base(eventPublisher, dataCache, dwgViewData)
    {
        Guard.ThrowIf.Argument.IsNull(sphereTessellator);
        Guard.ThrowIf.Argument.IsNull(dwgViewData);
        Guard.ThrowIf.Argument.IsNull(dataCache);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);

        _sphereTessellator = sphereTessellator;
    }

    protected override void InvalidateGraphicPartsInner(GraphicController graphicController, T familyData)
    {
        Guard.ThrowIf.Argument.IsNull(familyData);

        // If TryCreate rejects the scaled value, Radius falls back to Length.Default instead of
        // failing.
        Radius = Length.TryCreate(GetEquivalentDiameter(familyData) * EquivalentDiameterToRadiusScale, out var radius) ? radius : Length.Default;
        var actualRadius = Radius ?? Length.Default;
        // The mesh is rebuilt on every invalidation.
        _mesh = _sphereTessellator.Tessellate(actualRadius);
    }

    protected abstract Length GetEquivalentDiameter(T familyData);

    /// <summary>
    /// Stays null until the first invalidation, so GetBoundBoxImpl falls back to Length.Default
    /// before then.
    /// </summary>
    private Length? Radius { get; set; }

    protected override bool WorldDrawInner(IGiWorldDraw worldDraw, T familyData)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw);
        Guard.ThrowIf.Argument.IsNull(familyData);

        var geometry = worldDraw.Geometry();
        // The mesh is drawn inside the model transform taken from the family's Transformation,
        // which must not be null here.
        using (geometry.UsingModelTransform((TransformationMatrixStruct)familyData.Transformation!))
        {
            worldDraw.Geometry().Shell(_mesh.Vertices, _mesh.Faces);
        }

        return true;
    }

    protected override BoundingBox3D GetBoundBoxImpl(T familyData)
    {
        // Radius in metres, used for the same offset on every axis.
        var radius = (Radius ?? Length.Default).Meter;

        Position3D center = Transformation.Translation;

        // Example: centre (10, 5, 0) with radius 0.02 gives min (9.98, 4.98, −0.02) and max
        // (10.02, 5.02, 0.02).
        Position3D min = new(center.X - radius,
            center.Y - radius,
            center.Z - radius);
        Position3D max = new(center.X + radius,
            center.Y + radius,
            center.Z + radius);

        // The constructor takes the maximum corner first, then the minimum.
        return new BoundingBox3D(ref max, ref min);
    }
}
