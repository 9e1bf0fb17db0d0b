/*
 * Pairs instance values to clone with the repository object they depend on.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ServerUtils.CloningPreprocessing;

internal readonly record struct InstanceValuesToCloneWithDependency(InstanceValuesToClone Values,
    IReadOnlyRepositoryObject Dependency);
