/*
 * Declares how an associativity transform session is opened, fetched and closed. It can be opened
 * from a selection set, or through OpenSessionIfNeed from a provider. GetSession is nullable, so
 * callers must handle null.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

public interface IAssociativityCadObjectService
{
	void OpenSession(SelectedObjectIdsCollection selectionSet);
	void OpenSessionIfNeed(SelectionSetObjectIdsProvider selectionSetObjectIdsProvider);
	IAssociativityTransformObjectSession? GetSession();
	void CloseSession(OpenCadObjectService openService);
}
