/*
 * Extends a transform session with a reset of its fake objects, done through an open-object
 * service.
 */
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

public interface IAssociativityTransformObjectResettableSession : IAssociativityTransformObjectSession
{
	void ResetFakeObjects(OpenCadObjectService openService);
}
