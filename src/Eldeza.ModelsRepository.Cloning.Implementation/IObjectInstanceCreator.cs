/*
 * Declares creation of writable objects for a given interface type. Root objects are created
 * against a destination repository connection, and other objects inside an existing root model.
 * Each kind can also be modelled on a read-only object passed as cloneFrom.
 */
using System;

using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

internal interface IObjectInstanceCreator {
    IReadWriteRepositoryRootObject CreateRootObject(
        ICloningRepositoryAccess destinationRepositoryConnection,
        Type ifaceType);

    IReadWriteRepositoryRootObject CreateRootObject(
        ICloningRepositoryAccess destinationRepositoryConnection,
        Type ifaceType,
        IReadOnlyRepositoryRootObject cloneFrom);

    IReadWriteRepositoryObject CreateObject(
        IReadWriteRepositoryRootObject model,
        Type ifaceType);

    IReadWriteRepositoryObject CreateObject(
        IReadWriteRepositoryRootObject model,
        Type ifaceType,
        IReadOnlyRepositoryObject cloneFrom);
}
