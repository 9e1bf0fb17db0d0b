/*
 * Restorer for one kind of deprecatable: CanWorkWith tells whether it handles a given
 * deprecatable, and Restore restores it with the given strategy.
 */
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository;

internal interface IConcurrentSpecificDeprecatableRestorer
{
    bool CanWorkWith(IDeprecatable deprecatable);
    void Restore(
        ICloningRepositoryAccess access,
        IDeprecatable deprecatable,
        DeprecatableRestoringStrategy restoringStrategy = DeprecatableRestoringStrategy.WithNested);
}
