/*
 * Adds writes to the osnap provider. AddOsnapPoint pairs an original point with its projected
 * point for an entity and snap mode. Invalidate takes the entities under the cursor.
 */
using Prisarix.Common.ValueObjects.Common;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.CadViewEntities;

public interface IConcurrentSpaceRigidViewEntity2DViewOsnapManager :
	IConcurrentSpaceRigidViewEntity2DViewOsnapProvider
{
	void AddOsnapPoint(
		ObjectId id,
		OsnapMode osnapMode,
		in Position3D original,
		in Position3D projected);

	void Invalidate(ReadOnlyList<ObjectId> entitiesUnderCursor);
}
