/*
 * Collects every class marked with PredefinedFamilyInitializerAttribute into the container. The
 * registrator asks the types provider for the marked classes, requires each to be assignable to
 * IPredefinedFamilyInitializer, and yields one per-request registration for each class in the
 * application lifetime scope.
 */
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.PredefinedFamilies;

/// <summary>
/// Атрибут, по которому, при инициализации amc-контейнера, подбираются инициализаторы предопределённых семейств.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
[ReflectionCollectedContract("EldezaApi")]
public sealed class PredefinedFamilyInitializerAttribute : Attribute;

/// <summary>
/// Регистратор, регистрирующий зависимости для всех классов с атрибутом <see cref="PredefinedFamilyInitializerAttribute"/>.
/// </summary>
[CustomRegistrator]
internal sealed class PredefinedFamilyInitializerRegistrator : ICustomRegistrator<Eldeza.Core.Container.LifetimeScopes.IApplicationLifetimeTag>
{
    public IReadOnlyList<Eldeza.Container.IRegistration<Eldeza.Core.Container.LifetimeScopes.IApplicationLifetimeTag>> GetRegistrations(Eldeza.Core.Container.IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);
        // Select is lazy, so ToList is where the chain actually runs. The returned list is fixed
        // at call time and holds one registration for each marked class. If no class carries the
        // attribute, the list is empty.
        return typesProvider
            .TypesWithAttribute<PredefinedFamilyInitializerAttribute>()
            .ThrowIfNotAssignableTo<IPredefinedFamilyInitializer>()
            .Select(type => new Eldeza.Container.Registration.PerRequestRegistration<Eldeza.Core.Container.LifetimeScopes.IApplicationLifetimeTag>(type))
            .ToList();
    }
}
