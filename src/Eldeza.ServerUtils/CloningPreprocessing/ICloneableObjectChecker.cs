/*
 * Declares a yes-or-no check on whether a repository object can be cloned.
 */
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ServerUtils.CloningPreprocessing;

internal interface ICloneableObjectChecker
{
	bool CanBeCloned(IReadOnlyRepositoryObject targetObject);
}
