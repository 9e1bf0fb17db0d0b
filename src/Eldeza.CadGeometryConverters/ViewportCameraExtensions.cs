/*
 * Turns a viewport table record into camera geometry for later projection. View direction, twist
 * and size are checked first, and on failure the method returns false with a default result,
 * following the Try pattern. Valid input builds the display coordinate system from the view
 * direction. That system is inverted to get the world-to-eye matrix, the viewport corners are
 * taken in world coordinates, and the view is flagged as a strict top view when it looks along +Z
 * with no twist.
 */
using Prisarix.CadInterop.Objects.Primitives;

using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.CadGeometryConverters;

public static partial class ViewportCameraExtensions
{
	public static bool TryReadCameraGeometry(this IDbViewportTableRecord viewportTableRecord, double reverseDwgScale, out ViewportCameraGeometry cameraGeometry)
	{
		Guard.ThrowIf.Argument.IsNull(viewportTableRecord);

		// Checking first keeps a zero or invalid direction out of the coordinate-system build and
		// the normalization that follow.
		if (!TryReadValidViewParameters(viewportTableRecord, out var viewDirection))
		{
			cameraGeometry = default;
			return false;
		}

		var displayCoordinateSystem = GetDisplayCoordinateSystem(viewportTableRecord, in viewDirection);
		// The display system maps eye space to world space, so its inverse maps world to eye.
		var worldToEye = displayCoordinateSystem.Inverse();
		var (upRight, downLeft) = GetDisplayCornersWcs(viewportTableRecord, displayCoordinateSystem, reverseDwgScale);

		var isStrictTopView = IsStrictTopView(in viewDirection, viewportTableRecord.ViewTwist);

		cameraGeometry = new ViewportCameraGeometry(
			WorldToEye: worldToEye,
			WcsUpRight: upRight,
			WcsDownLeft: downLeft,
			IsStrictTopView: isStrictTopView);
		return true;
	}

	private static bool IsStrictTopView(in Vector3 viewDirection, double viewTwist)
	{
		// A near-zero direction is kept as it is instead of failing; such input is
		// already rejected in TryReadValidViewParameters.
		var normalizedViewDirection = viewDirection.Normalize(ZeroVectorStrategy.DoNothing, 1e-5);
		// A top view needs the normalized direction to point along +Z, with X and Y within 1e-5 of
		// zero.
		var isDirectionTopView = Math.Abs(normalizedViewDirection.X) < 1e-5 && Math.Abs(normalizedViewDirection.Y) < 1e-5 && normalizedViewDirection.Z > 0;

		// IEEERemainder folds the twist into roughly [-π, π], so a twist of 2π (6.2831853) folds
		// to about 0 and still counts as no twist.
		var twistNormalized = Math.IEEERemainder(viewTwist, 2 * Math.PI);
		var isTwistZero = Math.Abs(twistNormalized) < 1e-5;

		return isDirectionTopView && isTwistZero;
	}

	private static bool TryReadValidViewParameters(IDbViewportTableRecord viewportTableRecord, out Vector3 viewDirection)
	{
		viewDirection = viewportTableRecord.ViewDirection.ToVector3();
		if (!viewDirection.X.IsValidMeasure() || !viewDirection.Y.IsValidMeasure() || !viewDirection.Z.IsValidMeasure() || viewDirection.IsZero(1e-5))
		{
			return false;
		}

		if (!viewportTableRecord.ViewTwist.IsValidMeasure())
		{
			return false;
		}

		// Writing the test as !(x > 0) also rejects NaN, because every comparison with NaN is
		// false.
		if (!(viewportTableRecord.Width > 0) || !(viewportTableRecord.Height > 0))
		{
			return false;
		}

		return true;
	}
}
