/*
 * Scans the provided types for InstancePerRequestAttribute and creates a per-request registration
 * for each type whose tag fits TLifetimeTag. The named and isolated subclasses each run this scan
 * for their own tag family.
 */
using System.Reflection;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.Attributes;

namespace Eldeza.Core.Container.Implementation;

internal class InstancePerRequestRegistratorBase
{
    protected IReadOnlyList<IRegistration<TLifetimeTag>> GetRegistrations<TLifetimeTag>(IEldezaTypesProvider typesProvider)
        where TLifetimeTag : ILifetimeTag
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        var registrations = new List<IRegistration<TLifetimeTag>>();
        foreach (var type in typesProvider.Types)
        {
            var attribute = type.GetCustomAttribute<InstancePerRequestAttribute>();
            if (attribute == null)
            {
                continue;
            }

            var lifetimeTag = attribute.LifetimeTag;
            // Types whose tag is neither TLifetimeTag nor derived from it are skipped here and
            // handled by the other family's subclass.
            if (!typeof(TLifetimeTag).IsAssignableFrom(lifetimeTag))
            {
                continue;
            }

            // The registration type is closed over the attribute's tag and built with the
            // component type as its one argument. Generic types get the generic form, and no
            // isolation flag is passed.
            var registration =
                (IRegistration<TLifetimeTag>?)Activator.CreateInstance(
                    type.IsGenericType
                        ? typeof(GenericPerRequestRegistration<>).MakeGenericType(lifetimeTag)
                        : typeof(PerRequestRegistration<>).MakeGenericType(lifetimeTag),
                    type);
            Guard.ThrowIf.Variable.IsNull(registration);

            registrations.Add(registration);
        }

        return registrations;
    }
}
