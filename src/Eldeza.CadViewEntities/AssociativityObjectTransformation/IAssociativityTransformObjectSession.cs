/*
 * Offers two transform attempts for a grip owner, each reporting success as a bool. Real objects
 * need only the open-object service, position and offset. Fake objects also take a database cookie
 * and a drawing scale.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

public interface IAssociativityTransformObjectSession
{
	bool TryTransformRealObjects(OpenCadObjectService openService, InstanceId gripOwnerId, in Position3D positionToMove, in SpaceVector offset);
	/// <summary>
	/// Unlike the real-object call, this one also takes the database cookie and dwgScale.
	/// </summary>
	bool TryTransformFakeObjects(OpenCadObjectService openService, CadDatabaseCookie database, InstanceId gripOwnerId, in Position3D positionToMove, in SpaceVector offset, double dwgScale);
}
