/*
 * Pairs instance values to clone with the repository object whose cloning requires them.
 */
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources
{
    internal readonly record struct AdditionalInstanceValues(
        InstanceValuesToClone InstanceValuesToClone,
        IReadOnlyRepositoryObject CloneDependency);
}
