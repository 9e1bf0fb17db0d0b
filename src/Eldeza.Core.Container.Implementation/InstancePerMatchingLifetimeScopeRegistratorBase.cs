/*
 * Scans all provided types for InstancePerMatchingLifetimeScopeAttribute. Each type whose tag fits
 * TLifetimeTag becomes a singleton registration keyed by the attribute's tag. Generic types get
 * the generic registration form, and other types get the plain form with a flag.
 */
using System.Reflection;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.Attributes;

namespace Eldeza.Core.Container.Implementation;

internal abstract class InstancePerMatchingLifetimeScopeRegistratorBase
{
    protected IReadOnlyList<IRegistration<TLifetimeTag>> GetRegistrations<TLifetimeTag>(IEldezaTypesProvider typesProvider)
        where TLifetimeTag : ILifetimeTag
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        var registrations = new List<IRegistration<TLifetimeTag>>();
        foreach (var type in typesProvider.Types)
        {
            var attribute = type.GetCustomAttribute<InstancePerMatchingLifetimeScopeAttribute>();
            if (attribute == null)
            {
                continue;
            }

            var lifetimeTag = attribute.LifetimeTag;
            // Types tagged for the other family are left for the other registrator subclass.
            if (!typeof(TLifetimeTag).IsAssignableFrom(lifetimeTag))
            {
                continue;
            }

            IRegistration<TLifetimeTag>? registration;
            // IsGenericType is also true for open generic definitions, and these need the generic
            // registration form.
            if (type.IsGenericType)
            {
                registration =
                    (IRegistration<TLifetimeTag>?)Activator.CreateInstance(
                        typeof(GenericSingletonRegistration<>).MakeGenericType(lifetimeTag),
                        type);
            }
            else
            {
                var registrationType = typeof(SingletonRegistration<>).MakeGenericType(lifetimeTag);
                // The flag is false when TLifetimeTag is an isolated tag and true otherwise. For
                // example, the isolated subclass passes false and the named subclass passes true.
                var isIsolated = !typeof(IIsolatedLifetimeTag).IsAssignableFrom(typeof(TLifetimeTag));
                registration =
                    (IRegistration<TLifetimeTag>?)Activator.CreateInstance(registrationType, type, isIsolated);
            }

            Guard.ThrowIf.Variable.IsNull(registration);

            registrations.Add(registration);
        }

        return registrations;
    }
}
