/*
 * Scans the provided types for ResolveReactorAttribute. Each type whose tag is TLifetimeTag or
 * derives from it becomes a singleton registration keyed by the attribute's tag.
 */
using System.Reflection;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.Attributes;

namespace Eldeza.Core.Container.Implementation;

internal abstract class ResolveReactorRegistratorBase
{
    protected IReadOnlyList<IRegistration<TLifetimeTag>> GetRegistrations<TLifetimeTag>(IEldezaTypesProvider typesProvider)
        where TLifetimeTag : ILifetimeTag
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        var registrations = new List<IRegistration<TLifetimeTag>>();
        foreach (var type in typesProvider.Types)
        {
            var attribute = type.GetCustomAttribute<ResolveReactorAttribute>();
            if (attribute == null)
            {
                continue;
            }

            var lifetimeTag = attribute.LifetimeTag;
            if (!typeof(TLifetimeTag).IsAssignableFrom(lifetimeTag))
            {
                continue;
            }

            // Unlike the matching-scope base, generic and non-generic types get the same
            // registration type here, and the flag is false for both families.
            var registration =
                (IRegistration<TLifetimeTag>?)Activator.CreateInstance(
                    typeof(SingletonRegistration<>).MakeGenericType(lifetimeTag),
                    type,
                    false);
            Guard.ThrowIf.Variable.IsNull(registration);

            registrations.Add(registration);
        }

        return registrations;
    }
}
