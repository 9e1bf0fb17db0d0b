/*
 * Declares creation of a new writable root object in a destination repository, either blank or
 * modelled on a given read-only root object.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

internal interface IModelCreator {
    IReadWriteRepositoryRootObject NewRootObject(
        ICloningRepositoryAccess destinationRepository);

    IReadWriteRepositoryRootObject NewRootObject(
        ICloningRepositoryAccess destinationRepository,
        IReadOnlyRepositoryRootObject sampleRootObject);
}
