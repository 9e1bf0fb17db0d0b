/*
 * Pairs one extra object to clone, together with its transformation, with the repository object it
 * depends on.
 */
using Eldeza.ModelsRepository.Objects;
using Eldeza.ServerUtils.Cloning;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources
{
    internal readonly record struct AdditionalCloneSource(
        CloneSourceWithTransformation Source,
        IReadOnlyRepositoryObject CloneDependency);
}
