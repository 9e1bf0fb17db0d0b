/*
 * Reorients a product instance's transformation to face the viewer when the view projection looks
 * along a principal axis. Any other view leaves the transformation unchanged. A new instance is
 * made per request in the project scope.
 */
using Prisarix.Common.ValueObjects.Common;

using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Geometry;

using Eldeza.Core.Container.Attributes;

namespace Eldeza.ModelRepository.CommonFamilyHelpers;

[InstancePerRequest( typeof( IProjectLifetimeTag ) )]
public sealed class ConcurrentProductInstanceWithGraphicSymbolTransformationProvider : IConcurrentProductInstanceWithGraphicSymbolTransformationProvider
{
	public TransformationMatrixStruct GetProductInstanceWithGraphicSymbolTransformation(
		TransformationMatrixStruct initialProductInstanceTransformation,
		TransformationMatrixStruct viewProjectionTransformation )
	{
		var inverseViewProjectionMatrix = viewProjectionTransformation.Inverse();
		// The inverse view-projection's Z axis is used as the projection normal.
		var projectionNormal = inverseViewProjectionMatrix.ZAxis();

		// An oblique view, such as one whose normal is (1,1,0), is parallel to none of the world
		// axes, so the initial transformation is returned as is.
		if( !IsNormalOfOrthogonalProjection( in projectionNormal ) )
		{
			return initialProductInstanceTransformation;
		}

		// In principal-axis views the symbol's normal is aligned to the viewing direction.
		return initialProductInstanceTransformation.GetNormalAlignedTransformation( projectionNormal );
	}

	/// <summary>
	/// Tests the normal against the world X, Y and Z axes in turn and stops at the first parallel
	/// match.
	/// </summary>
	private static bool IsNormalOfOrthogonalProjection( in Vector3 projectionNormal )
		=> projectionNormal.IsParallel( in Vector3.XAxis ) ||
		   projectionNormal.IsParallel( in Vector3.YAxis ) ||
		   projectionNormal.IsParallel( in Vector3.ZAxis );
}
