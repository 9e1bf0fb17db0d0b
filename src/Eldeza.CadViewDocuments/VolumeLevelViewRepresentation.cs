/*
 * Draws a level in a volume view as a flat cross in the plane z = 0. One line runs along X from
 * minus BackX to AheadX and one along Y from minus BackY to AheadY, each labelled at its positive
 * end. The bounding box covers the same rectangle with zero height. The representation reports
 * itself as not transformable and returns an empty grip pack only when its Id has an empty
 * context.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Представление уровня объёмного вида.
/// </summary>
public sealed class VolumeLevelViewRepresentation : SpaceFamilyViewRepresentationWithDefaultGrips<ILevel>
{
    internal VolumeLevelViewRepresentation( IConcurrentEventPublisher eventPublisher, IDataCacheEntry<IDrawableFamilyDataDefinedByFacade<ILevel>> level,
      IDataCacheEntry<ISpaceDwgViewData> dwgViewData ) : base( eventPublisher, level, dwgViewData )
    {
        Guard.ThrowIf.Argument.IsNull( dwgViewData, nameof( dwgViewData ) );
        Guard.ThrowIf.Argument.IsNull( level, nameof( level ) );
        Guard.ThrowIf.Argument.IsNull( eventPublisher, nameof( eventPublisher ) );
    }

    /// <summary>
    /// Always false, whatever the level data holds.
    /// </summary>
    public override bool IsTransformable => false;

    protected override bool WorldDrawImpl( IGiWorldDraw worldDraw, EntityController entityController, EntityDrawContext drawContext,
      ILevel data )
    {
        Guard.ThrowIf.Argument.IsNull( data, nameof( data ) );
        Guard.ThrowIf.Argument.IsNull( worldDraw, nameof( worldDraw ) );

        // Back distances are negated, so with BackX = 2 m and AheadX = 5 m the X line runs from
        // (-2, 0, 0) to (5, 0, 0). The Y points follow the same rule.
        var position3D1 = new Position3D( -data.BackX.Meter, Meter.Zero, Meter.Zero );
        var position3D2 = new Position3D( data.AheadX.Meter, Meter.Zero, Meter.Zero );
        var position3D3 = new Position3D( Meter.Zero, -data.BackY.Meter, Meter.Zero );
        var position3D4 = new Position3D( Meter.Zero, data.AheadY.Meter, Meter.Zero );
        worldDraw.Geometry().Polyline( [ position3D1, position3D2 ], Vector3.ZAxis );
        worldDraw.Geometry().Polyline( [ position3D3, position3D4 ], Vector3.ZAxis );
        // Both labels use the same text and angle zero, so each reads along the X axis from the
        // positive end of its line.
        DrawLabel( worldDraw, position3D2, Angle.Zero, data.Label );
        DrawLabel( worldDraw, position3D4, Angle.Zero, data.Label );
        return true;
    }

    /// <summary>
    /// Writes the level's label at the point, turned by the angle in the level's plane, with the
    /// default text height; a level without a label writes nothing.
    /// </summary>
    private static void DrawLabel( IGiWorldDraw worldDraw, Position3D position, Angle angle, string? label )
    {
        if( string.IsNullOrEmpty( label ) )
            return;

        // The angle becomes a unit direction in the XY plane, so angle zero gives (1, 0, 0).
        var direction = new Vector3( Math.Cos( angle.Radians ), Math.Sin( angle.Radians ), 0 );
        worldDraw.Geometry().Text( position, Vector3.ZAxis, direction, Length.Default, Distance.Zero, 0, label );
    }

    protected override BoundingBox3D GetBoundBoxImpl( ILevel data )
    {
        Guard.ThrowIf.Argument.IsNull( data, nameof( data ) );

        // The corners pair the negated back values with the ahead values at z = 0. For example,
        // BackY = 1 m and AheadY = 3 m give a Y range of -1 to 3.
        var position3D1 = new Position3D( -data.BackX.Meter, -data.BackY.Meter, Meter.Zero );
        var position3D2 = new Position3D( data.AheadX.Meter, data.AheadY.Meter, Meter.Zero );
        return new BoundingBox3D( ref position3D2, ref position3D1 );
    }

    protected override bool TryGetGripsImpl( [ MaybeNullWhen( false ) ]
    out ViewRepresentationGripPack grips )
    {
        // With a non-empty context the method reports false and leaves grips null.
        if( Id.IsContextEmpty() )
        {
            grips = ViewRepresentationGripPack.Empty;
            return true;
        }

        grips = null;
        return false;
    }
}
