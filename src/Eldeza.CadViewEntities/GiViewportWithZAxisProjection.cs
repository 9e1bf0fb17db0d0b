/*
 * Decorates an IGiViewport so that model-space transforms use the projected geometry's model/world
 * transforms instead of the wrapped viewport's. Only the two model/eye methods combine the
 * geometry with the viewport. Every other member forwards unchanged to the wrapped viewport.
 */
namespace Eldeza.CadViewEntities;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Provides functionality for working working with an CAD object viewport
/// with the Z-axis projection enabled.
/// </summary>
internal sealed class GiViewportWithZAxisProjection : IGiViewport
{
   private readonly IGiViewport _viewport;
   private readonly IGiGeometryWithZAxisProjection _geometry;

   /// <summary>
   /// Both collaborators are required. They are kept for the object's lifetime and used on each
   /// call, so every transform reflects their state at call time.
   /// </summary>
   public GiViewportWithZAxisProjection(IGiViewport viewport, IGiGeometryWithZAxisProjection geometry)
   {
      Guard.ThrowIf.Argument.IsNull(viewport, nameof(viewport));
      Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));

      _viewport = viewport;
      _geometry = geometry;
   }

   /// <summary>
   /// Chains model to world (from the projected geometry) with world to eye (from the viewport).
   /// The left factor is cast to TransformationMatrix so the product can be formed.
   /// </summary>
   public TransformationMatrixStruct GetModelToEyeTransform()
      => (TransformationMatrix)_viewport.GetWorldToEyeTransform() * _geometry.GetModelToWorldTransform();

   /// <summary>
   /// The inverse chain of GetModelToEyeTransform: eye to world first, then world to model. The
   /// factors appear in the opposite order.
   /// </summary>
   public TransformationMatrixStruct GetEyeToModelTransform()
      => (TransformationMatrix)_geometry.GetWorldToModelTransform() * _viewport.GetEyeToWorldTransform();

   /// <summary>
   /// World/eye transforms do not depend on the model space, so they come from the wrapped viewport
   /// as is.
   /// </summary>
   public TransformationMatrixStruct GetWorldToEyeTransform() => _viewport.GetWorldToEyeTransform();

   public TransformationMatrixStruct GetEyeToWorldTransform() => _viewport.GetEyeToWorldTransform();

   public (ScalarPerMeter XScalar, ScalarPerMeter YScalar) GetNumPixelsInUnitSquare(Position3D point, bool usePerspective)
      => _viewport.GetNumPixelsInUnitSquare(point, usePerspective);

   public bool TryGetViewportDcCorners(out Position2D lowerLeft, out Position2D upperRight)
      => _viewport.TryGetViewportDcCorners(out lowerLeft, out upperRight);

   public Vector3 ViewDirection() => _viewport.ViewDirection();

   public Position3D GetCameraTarget() => _viewport.GetCameraTarget();

   public double LineTypeScaleMultiplier() => _viewport.LineTypeScaleMultiplier();

   public double LineTypeGenerationCriteria() => _viewport.LineTypeGenerationCriteria();
}
