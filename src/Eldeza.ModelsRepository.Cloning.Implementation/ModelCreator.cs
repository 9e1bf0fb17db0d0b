/*
 * Builds new root objects of one model interface type in a repository that is being cloned into.
 * It is closed over the type at runtime and can start either empty or from a sample root object.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;




namespace Eldeza.ModelsRepository.Cloning.Implementation;


internal sealed class ModelCreator<TModel> : IModelCreator
	where TModel : class, IReadWriteRepositoryRootObject {

	public IReadWriteRepositoryRootObject NewRootObject(ICloningRepositoryAccess repository) {
		Guard.ThrowIf.Argument.IsNull(repository);

		return repository.NewRootObject<TModel>();
	}

	public IReadWriteRepositoryRootObject NewRootObject(ICloningRepositoryAccess repository, IReadOnlyRepositoryRootObject sampleRootObject) {
		Guard.ThrowIf.Argument.IsNull(sampleRootObject);
		Guard.ThrowIf.Argument.IsNull(repository);

		return repository.NewRootObject<TModel>(sampleRootObject);
	}
}
