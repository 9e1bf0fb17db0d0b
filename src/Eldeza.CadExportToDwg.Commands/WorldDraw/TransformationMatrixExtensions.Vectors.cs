using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw;

internal static partial class TransformationMatrixExtensions
{
	/// <summary>
	/// The vector less its component along the axis, which need not be of unit length: for example (1, 1, 0) less its
	/// component along (2, 0, 0) is (0, 1, 0).
	/// </summary>
	private static Vector3 RemoveProjectionComponent(this Vector3 vector, Vector3 axis)
	{
		var factor = (vector.X * axis.X + vector.Y * axis.Y + vector.Z * axis.Z) / (axis.X * axis.X + axis.Y * axis.Y + axis.Z * axis.Z);

		return new Vector3(vector.X - factor * axis.X, vector.Y - factor * axis.Y, vector.Z - factor * axis.Z);
	}
}
