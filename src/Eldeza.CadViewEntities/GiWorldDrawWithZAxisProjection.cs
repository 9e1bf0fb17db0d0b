/*
 * Decorates an IGiWorldDraw so that CAD drawing happens under the Z-axis projection held by
 * GiWorldGeometryWithZAxisProjection. Text and block table record drawing run with the geometry's
 * projection transformation pushed for the duration of the call. Parametric graphics first try a
 * projection prebuilt by the geometry. If that fails, a block table record with an isolated
 * projection is obtained and drawn while a transformation without Z translation is pushed.
 * Sub-entity traits pass through unchanged.
 */
namespace Eldeza.CadViewEntities;

using System;
using MeshDecimation;
using Prisarix.CadInterop.ParametricModeling;
using Prisarix.CadInterop.Services;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.Common.ValueObjects.Common;

/// <summary>    
/// Provides functionality for working with an CAD object world graphic.
/// </summary>
public sealed partial class GiWorldDrawWithZAxisProjection : IGiWorldDraw
{
   private readonly IGiWorldDraw _worldDraw;
   private readonly GiWorldGeometryWithZAxisProjection _geometry;
   private readonly IDataCacheEntry<ISpaceDwgViewData> _spaceDwgViewDataCacheEntry;
   private readonly IConcurrentProjectionOfGraphicCreator _projectionOfGraphicCreator;

   public GiWorldDrawWithZAxisProjection(
      IGiWorldDraw worldDraw,
      GiWorldGeometryWithZAxisProjection geometry,
      IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewDataCacheEntry,
      IConcurrentProjectionOfGraphicCreator projectionOfGraphicCreator)
   {
      Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));
      Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
      Guard.ThrowIf.Argument.IsNull(spaceDwgViewDataCacheEntry, nameof(spaceDwgViewDataCacheEntry));
      Guard.ThrowIf.Argument.IsNull(projectionOfGraphicCreator, nameof(projectionOfGraphicCreator));

      _worldDraw = worldDraw;
      _geometry = geometry;
      _spaceDwgViewDataCacheEntry = spaceDwgViewDataCacheEntry;
      _projectionOfGraphicCreator = projectionOfGraphicCreator;
   }

   /// <summary>
   /// Callers that draw through Geometry() get the projecting geometry, not the wrapped draw's
   /// geometry.
   /// </summary>
   public IGiWorldGeometry Geometry() => _geometry;

   public IGiSubEntityTraits SubEntityTraits() => _worldDraw.SubEntityTraits();

   public void DrawMText(IMText textCookie)
   {
      Guard.ThrowIf.Argument.IsNull(textCookie, nameof(textCookie));

      using PushModelTransformationCookie _ = _geometry.UsingProjectionTransformation();
      // The cookie from the using declaration is disposed when the method returns or throws, so
      // the projection transformation applies only to this text.
      _worldDraw.DrawMText(textCookie);
   }

   public bool TryDrawBlockTableRecord(OpenCadObjectService openCadObjectService, ObjectId blockTableRecordId)
   {
      using PushModelTransformationCookie _ = _geometry.UsingProjectionTransformation();
      // The wrapped draw's result is returned while the projection transformation is still in
      // effect; disposal happens afterwards.
      return _worldDraw.TryDrawBlockTableRecord(openCadObjectService, blockTableRecordId);
   }

   public void DrawParametricGraphic(EntityController entityController, Guid partId)
   {
      // An empty part id fails here, before any prebuilt lookup or transformation push.
      Guard.ThrowIf.Precondition.Failed(partId != Guid.Empty, $"{ nameof(partId) } == Guid.Empty");

      // When the geometry already has a projection for this part, no transformation is pushed and
      // no block table record is obtained.
      if (_geometry.TryDrawParametricGraphicWithPrebuiltProjection(partId))
      {
         return;
      }
      
      using PushModelTransformationCookie _ = _geometry.UsingTransformationWithoutZAxisTranslation();
      // The transformation without Z translation stays pushed while the isolated projection is
      // drawn.
      DrawParametricGraphicWithIsolatedProjection(entityController, partId);
   }

   private void DrawParametricGraphicWithIsolatedProjection(EntityController entityController, Guid partId)
   {
      // Draws the part's projection as a block table record through the wrapped draw, using the
      // controller's OpenCadObjectService. The transform in effect is whatever the caller pushed.
      ObjectId blockTableRecordId = GetOrCreateBlockTableRecordWithProjection(entityController, partId);
      _worldDraw.TryDrawBlockTableRecord(entityController.OpenCadObjectService, blockTableRecordId);
   }
}
