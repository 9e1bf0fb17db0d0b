/*
 * Rebuilds a transform's axes in Gram–Schmidt order. X is kept as is, Y loses its component along
 * X, and Z loses its components along X and the adjusted Y. The translation is copied unchanged.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
namespace Eldeza.CadExportToDwg.Commands.WorldDraw;
internal static partial class TransformationMatrixExtensions
{
	public static TransformationMatrixStruct Orthogonalize(this TransformationMatrixStruct matrix)
	{
		var xAxis = matrix.XAxis();

		var yAxis = matrix.YAxis()
			.RemoveProjectionComponent(xAxis);

		// Z is cleaned against the already-adjusted Y, not the original Y, which is what keeps the
		// result orthogonal to both earlier axes.
		var zAxis = matrix.ZAxis()
			.RemoveProjectionComponent(xAxis)
			.RemoveProjectionComponent(yAxis);

		var translation = matrix.Translation;
		return new TransformationMatrixStruct(ref translation, ref xAxis, ref yAxis, ref zAxis);
	}
}
