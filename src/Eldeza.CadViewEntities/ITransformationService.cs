/*
 * Separate overloads transform positions and vectors, each passed by readonly reference.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities;

public interface ITransformationService
{
	Position3D Transform(in Position3D position);
	Vector3 Transform(in Vector3 vector);
}
