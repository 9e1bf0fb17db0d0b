/*
 * Gives world-draw geometry the Z-axis projection behaviour of GiGeometryWithZAxisProjection,
 * which receives every dependency unchanged. This class contributes only null checks on its
 * reference arguments and the explicit IGiGeometry.PushModelTransform route to the inherited
 * method.
 */
namespace Eldeza.CadViewEntities;

using MeshDecimation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.InternationalSystemOfUnits;
using Eldeza.Projection;
using Eldeza.ParametricModeling.PersistentCaches;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives;

/// <summary>
/// Provides functionality for working with the geometry of an CAD object world graphic.
/// </summary>
public sealed class GiWorldGeometryWithZAxisProjection : GiGeometryWithZAxisProjection, IGiWorldGeometry
{
   #region Constructor

   /// <summary>
   /// The same argument set is passed in the same order to the base, so the base sees the inputs
   /// before this body runs.
   /// </summary>
   public GiWorldGeometryWithZAxisProjection(
      IGiWorldGeometry geometry,
      IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewData,
      IConcurrentIsolatedProjectionBuilder isolatedProjectionBuilder,
      IConcurrentProjectionProvider projectionProvider,
      IConcurrentParametricMeshesProvider parametricMeshesProvider,
      InstanceId topInstanceId,
      EntityDrawKind entityDrawKind,
      PrecisionRange scenePrecision)
      : base(geometry, spaceDwgViewData, isolatedProjectionBuilder, projectionProvider, parametricMeshesProvider, topInstanceId, entityDrawKind, scenePrecision)
   {
      // Only the reference-type dependencies are checked. topInstanceId, entityDrawKind and
      // scenePrecision are passed on without validation here.
      Guard.ThrowIf.Argument.IsNull(parametricMeshesProvider, nameof(parametricMeshesProvider));
      Guard.ThrowIf.Argument.IsNull(projectionProvider, nameof(projectionProvider));
      Guard.ThrowIf.Argument.IsNull(isolatedProjectionBuilder, nameof(isolatedProjectionBuilder));
      Guard.ThrowIf.Argument.IsNull(spaceDwgViewData, nameof(spaceDwgViewData));
      Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));
   }

   #endregion 

   #region IGiGeometry realization

   /// <summary>
   /// Lets code holding an IGiGeometry reference push a model transform through the inherited
   /// implementation.
   /// </summary>
   void IGiGeometry.PushModelTransform(in TransformationMatrixStruct matrix) => PushModelTransform(in matrix);

   #endregion
}
