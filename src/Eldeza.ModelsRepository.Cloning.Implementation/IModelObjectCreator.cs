/*
 * Declares creation of a new writable object inside a given root model, either blank or cloned
 * from a read-only object.
 */
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

internal interface IModelObjectCreator {
    IReadWriteRepositoryObject NewObject(
        IReadWriteRepositoryRootObject model);

    IReadWriteRepositoryObject NewObject(
        IReadWriteRepositoryRootObject model,
        IReadOnlyRepositoryObject cloneFrom);
}
