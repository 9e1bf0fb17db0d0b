/*
 * Wraps a jig so that the points acquired through it are converted between display and world
 * coordinates by a projected-position provider and a 2D-view osnap provider. Only the two
 * point-acquiring methods are supported; angle, distance and append calls throw. Each point
 * acquisition turns on an input-point filter for its whole duration. It gives the inner jig a base
 * point converted from world to display coordinates, when that conversion succeeds. Every sampled
 * point is converted back before it reaches the caller's sampler, and the final point is converted
 * the same way.
 */
using Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters;
using Eldeza.CadPlatform.Implementation.Services;
using Eldeza.CadPlatform.Jiging;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Jiging;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Scaffolding;
using Eldeza.CadViewEntities;
using Eldeza.CadPlatform.Services;

namespace Eldeza.CadPlatform.Implementation.Jiging;

/// <summary>
///    Jig with projection correction.
/// </summary>
/// <typeparam name="T">Type of CAD-entity to modify.</typeparam>
internal sealed class JigWithProjectionCorrection<T> : Disposable, Eldeza.CadPlatform.Jiging.IJig<T>
   where T : class, ICadDbEntity
{
   #region Fields

   /// <summary>
   /// The inner jig that both supported AcquirePoint overloads forward to.
   /// </summary>
   private readonly Eldeza.CadPlatform.Jiging.IJig<T> _jigImplementation;
   private readonly IProjectedPositionProvider _projectedPositionProvider;
   private readonly IConcurrentSpaceRigidViewEntity2DViewOsnapProvider _entity2DViewOsnapProvider;

   /// <summary>
   /// Used only to create an input-point filter cookie that stays active for the length of each
   /// AcquirePoint call.
   /// </summary>
   private readonly IConcurrentInputPointFilterConfigurator _configurator;

   #endregion Fields
   #region Construction and destruction

   public JigWithProjectionCorrection(Eldeza.CadPlatform.Jiging.IJig<T> jigImplementation,
                                      IProjectedPositionProvider projectedPositionProvider,
                                      IConcurrentSpaceRigidViewEntity2DViewOsnapProvider entity2DViewOsnapProvider,
                                      IConcurrentInputPointFilterConfigurator configurator)
   {
      Guard.ThrowIf.Argument.IsNull(jigImplementation);
      Guard.ThrowIf.Argument.IsNull(configurator);
      Guard.ThrowIf.Argument.IsNull(entity2DViewOsnapProvider);
      Guard.ThrowIf.Argument.IsNull(projectedPositionProvider);

      _jigImplementation         = jigImplementation;
      _projectedPositionProvider = projectedPositionProvider;
      _entity2DViewOsnapProvider = entity2DViewOsnapProvider;

      _configurator = configurator;
   }

   #endregion Construction and destruction
   #region IJig Interface Implementation

   public DragResult AcquireAngle(PositiveScalar dwgScale, Position3D basePoint, DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls,
                                  Action<T, Angle> sampler, out Angle angle)
   {
      // Angle acquisition is not available through this wrapper; callers get
      // NotSupportedException.
      throw new NotSupportedException();
   }

   public DragResult AcquireDistance(PositiveScalar dwgScale, Position3D basePoint, DragPrompt prompt, JigCursorType cursorType, UserInputControls inputControls,
                                     Action<T, Distance> sampler, out Distance distance)
   {
      // Distance acquisition is likewise unavailable and throws NotSupportedException.
      throw new NotSupportedException();
   }

   public DragResult AcquirePoint(CadDocumentCookie documentCookie, PositiveScalar dwgScale, DragPrompt prompt, JigCursorType cursorType,
                                  UserInputControls inputControls, Action<T, Position3D, MonitorData> sampler, out Position3D point, out MonitorData monitorData)
   {
      Guard.ThrowIf.Argument.IsNull(documentCookie);
      Guard.ThrowIf.Argument.IsNull(sampler);
      Guard.ThrowIf.Argument.IsNull(prompt);

      // The using declaration keeps the filter active until the method returns. It therefore
      // covers the whole drag, including every sampler call, and it ends even if the inner jig
      // throws.
      using var _ = InputPointFilterCookie.Create(_configurator);

      // The caller's sampler is replaced by a wrapping delegate, so the points the inner jig
      // produces reach the caller only after conversion.
      var result = _jigImplementation.AcquirePoint(documentCookie, dwgScale, prompt, cursorType, inputControls, GetSamplerWithProjectionCorrection(sampler, documentCookie, dwgScale), out var dcsPoint, out monitorData);

      // The final point goes through the same conversion as the sampled points. The conversion
      // uses the monitor data returned by the inner jig.
      point = TransformPoint(documentCookie, dwgScale, monitorData, dcsPoint);

      return result;
   }

   public DragResult AcquirePoint(CadDocumentCookie documentCookie, PositiveScalar dwgScale, Position3D basePoint, DragPrompt prompt, JigCursorType cursorType,
                                  UserInputControls inputControls, Action<T, Position3D, MonitorData> sampler, out Position3D point, out MonitorData monitorData)
   {
      Guard.ThrowIf.Argument.IsNull(documentCookie);
      Guard.ThrowIf.Argument.IsNull(sampler);
      Guard.ThrowIf.Argument.IsNull(prompt);

      using var _ = InputPointFilterCookie.Create(_configurator);

      // The base point arrives in world coordinates, but the inner jig works in display
      // coordinates. If TryTransformPositionWcsToDcs returns false, basePoint itself is passed on
      // unchanged.
      var basePointToUse = _projectedPositionProvider.TryTransformPositionWcsToDcs(basePoint, documentCookie, out var dcsBasePoint) ? dcsBasePoint : basePoint;

      // This follows the same pattern as the overload without a base point: the wrapped sampler
      // goes in, and the converted point comes out.
      var result = _jigImplementation.AcquirePoint(documentCookie, dwgScale, basePointToUse, prompt, cursorType, inputControls, GetSamplerWithProjectionCorrection(sampler, documentCookie, dwgScale),
                                                   out var dcsPoint, out monitorData);

      point = TransformPoint(documentCookie, dwgScale, monitorData, dcsPoint);

      return result;
   }

   public ObjectId Append()
   {
      // Appending an entity is not supported by this wrapper and throws NotSupportedException.
      throw new NotSupportedException();
   }

   #endregion IJig Interface Implementation
   #region Non-public methods

   private Action<T, Position3D, MonitorData> GetSamplerWithProjectionCorrection(Action<T, Position3D, MonitorData> sampler, CadDocumentCookie documentCookie, PositiveScalar dwgScale)
   {
      // Each sample is converted with that sample's own monitor data, while the captured document
      // and scale stay fixed for the whole drag.
      return (dbEntity, position3D, monitorData) => sampler.Invoke(dbEntity, TransformPoint(documentCookie, dwgScale, monitorData, position3D), monitorData);
   }

   /// <summary>
   /// The drawing scale is passed on as a double. The choice between an osnap result and a plain
   /// display-to-world conversion is made entirely by the osnap provider, which is given the
   /// projected-position provider.
   /// </summary>
   private Position3D TransformPoint(CadDocumentCookie documentCookie, PositiveScalar dwgScale, MonitorData monitorData, in Position3D position) =>
      _entity2DViewOsnapProvider.UnwrapOsnapOrTransformPositionDcsToWcs((double)dwgScale, _projectedPositionProvider, position, monitorData, documentCookie);

   #endregion Non-public methods
}
