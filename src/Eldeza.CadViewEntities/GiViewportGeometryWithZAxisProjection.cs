/*
 * Wraps viewport geometry so that it draws with the Z-axis projection behaviour inherited from
 * GiGeometryWithZAxisProjection. All dependencies and settings go straight to the base
 * constructor. The class itself adds only argument checks and an explicit
 * IGiGeometry.PushModelTransform that routes to the inherited method.
 */
namespace Eldeza.CadViewEntities;

using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Eldeza.ParametricModeling.PersistentCaches;
using MeshDecimation;
using Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Provides functionality for working with the geometry of the CAD scene
/// with the Z-axis projection enabled.
/// </summary>
internal sealed class GiViewportGeometryWithZAxisProjection : GiGeometryWithZAxisProjection, IGiViewportGeometry
{
   public GiViewportGeometryWithZAxisProjection(
      IGiViewportGeometry geometry,
      IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewData,
      IConcurrentIsolatedProjectionBuilder isolatedProjectionBuilder,
      IConcurrentProjectionProvider projectionProvider,
      IConcurrentParametricMeshesProvider parametricMeshesProvider,
      InstanceId topInstanceId,
      EntityDrawKind entityDrawKind,
      PrecisionRange scenePrecision)
      : base(geometry, spaceDwgViewData, isolatedProjectionBuilder, projectionProvider, parametricMeshesProvider, topInstanceId, entityDrawKind, scenePrecision)
   {
      // C# runs the base initializer first, so these checks happen only after the base constructor
      // has already received the same arguments.
      Guard.ThrowIf.Argument.IsNull(parametricMeshesProvider, nameof(parametricMeshesProvider));
      Guard.ThrowIf.Argument.IsNull(projectionProvider, nameof(projectionProvider));
      Guard.ThrowIf.Argument.IsNull(isolatedProjectionBuilder, nameof(isolatedProjectionBuilder));
      Guard.ThrowIf.Argument.IsNull(spaceDwgViewData, nameof(spaceDwgViewData));
      Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
   }

   #region IGiGeometry realization

   /// <summary>
   /// Interface callers reach the inherited PushModelTransform here. The matrix is passed on by
   /// read-only reference, as it was received.
   /// </summary>
   void IGiGeometry.PushModelTransform(in TransformationMatrixStruct matrix) => PushModelTransform(in matrix);

   #endregion
}
