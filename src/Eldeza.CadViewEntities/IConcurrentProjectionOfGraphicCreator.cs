/*
 * Returns a block table record ObjectId for an entity, given its controller, an origin point and a
 * normal vector.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

public interface IConcurrentProjectionOfGraphicCreator
{
	ObjectId GetOrCreateBlockTableRecord(
		EntityController entityController,
		ObjectId entityId,
		CadPoint3D origin,
		CadVector3D normal);
}
