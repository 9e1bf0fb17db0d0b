/*
 * Chooses how to find a moved family's dependencies by its family type. The specific providers are
 * indexed by the type each one declares. Each request is handed to the provider registered for the
 * family's predefined family type. Families with no matching provider are moved on their own, with
 * no dependencies.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.Moving.DependencyProviders;

#pragma warning disable IDE0011 // Add braces - False positive.

/// <summary>
/// Поставщик зависимостей перемещаемого объекта.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class MovedFamilyDependencyProvider : IMovedFamilyDependencyProvider
{
    /// <summary>
    /// Keyed by each provider's FamilyType. Lookup is by exact type, with no fallback to base or
    /// interface types.
    /// </summary>
    private readonly Dictionary<Type, ISpecificMovedFamilyDependencyProvider> _specificMovedFamilyDependencyProviders;

    /// <summary>
    /// Создание поставщика.
    /// </summary>
    public MovedFamilyDependencyProvider(IReadOnlyList<ISpecificMovedFamilyDependencyProvider> specificMovedFamilyDependencyProviders)
    {
Guard.ThrowIf.Argument.IsNull(specificMovedFamilyDependencyProviders);

        // ToDictionary throws if two providers declare the same FamilyType, so duplicate
        // registrations fail at construction.
        _specificMovedFamilyDependencyProviders =
            specificMovedFamilyDependencyProviders.ToDictionary(p => p.FamilyType);
    }

    /// <summary>
    /// Возвращает зависимости перемещаемого объекта.
    /// </summary>
    public MovedObjectWithDependencies GetMovedFamilyDependencies(
        IReadOnlyPredefinedFamily family,
        ConstantList<ProductInstanceOrFamilyId> movedObjects,
        IRepositoryReadAccess connection)
    {
// A null connection or family throws, as does a movedObjects list that was never initialised
// (IsValid false).
Guard.ThrowIf.Argument.IsNull(connection);
Guard.ThrowIf.Argument.IsStructNotInitialized(movedObjects.IsValid);
Guard.ThrowIf.Argument.IsNull(family);

        // The type comes from the family's predefined description, not from the runtime type of
        // the family object.
        if (_specificMovedFamilyDependencyProviders.TryGetValue(family.PredefinedFamilyDescription.FamilyType,
            out var specificMovedFamilyDependencyProvider))
        {
            // The matching provider receives the same three arguments and produces the whole
            // result.
            return specificMovedFamilyDependencyProvider.GetMovedFamilyDependencies(family, movedObjects, connection);
        }

        // With no provider for this type, the result holds only the family's own id, with no
        // dependencies and no additional parameters.
        return new MovedObjectWithDependencies(new(family.Id));
    }
}
