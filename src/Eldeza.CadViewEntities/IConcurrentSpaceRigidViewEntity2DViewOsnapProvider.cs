/*
 * Maps a snapped point back to its original point, with or without an ObjectId to narrow the
 * search; false means no match.
 */
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

public interface IConcurrentSpaceRigidViewEntity2DViewOsnapProvider
{
	bool TryGetOsnapPoint(
		Position3D snappedPoint,
		out Position3D original);

	bool TryGetOsnapPoint(
		ObjectId id,
		Position3D snappedPoint,
		out Position3D original);
}
