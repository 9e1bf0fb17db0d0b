/*
 * Restores a deprecatable object through cloning access, by default together with its nested
 * objects.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository;

public interface IConcurrentDeprecatableRestorer
{
    void Restore(
        ICloningRepositoryAccess access,
        IDeprecatable deprecatable,
        DeprecatableRestoringStrategy restoringStrategy = DeprecatableRestoringStrategy.WithNested);
}

/// <summary>
/// WithNested is the default strategy in both restorer interfaces.
/// </summary>
public enum DeprecatableRestoringStrategy
{
    OnlyCurrent,
    WithNested
}
