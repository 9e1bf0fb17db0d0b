/*
 * Gathers the registrations for one lifetime-tag family. It instantiates every
 * CustomRegistratorAttribute type whose ICustomRegistrator<T> has a T that is TLifetimeTag or
 * derives from it. It then concatenates the registrations each of them returns.
 * RootLifetimeConfigurator calls it once for named tags and once for isolated tags, so every
 * registrator is seen by both calls.
 */
using System.Linq;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Prisarix.Extensions;

namespace Eldeza.Core.Container.Implementation;

internal static class CustomRegistratorCollector
{
    internal static IReadOnlyList<IRegistration<TLifetimeTag>> Collect<TLifetimeTag>(IEldezaTypesProvider typesProvider)
        where TLifetimeTag : ILifetimeTag
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        var registrations = new List<IRegistration<TLifetimeTag>>();
        foreach (var type in typesProvider.TypesWithAttribute<CustomRegistratorAttribute>())
        {
            var registratorInterfaces = type
                .GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICustomRegistrator<>))
                .ToList();
            // A marked type that implements no closed ICustomRegistrator<> interface, or more than
            // one, throws here.
            if (registratorInterfaces.Count != 1)
            {
                throw new InvalidOperationException($"You must not implemnt more than once interface {typeof(ICustomRegistrator<>)}.");
            }

            var registratorInterface = registratorInterfaces[0];
            Guard.ThrowIf.Variable.IsNull(registratorInterface);

            var lifetimeTag = registratorInterface.GetGenericArguments()[0];
            // Registrators tagged for the other family are skipped here and picked up by the other
            // Collect call.
            if (typeof(TLifetimeTag).IsAssignableFrom(lifetimeTag))
            {
                // Each matching registrator needs a parameterless constructor, and a new instance
                // is created on every call.
                var registrator = (ICustomRegistrator<TLifetimeTag>?)Activator.CreateInstance(type);
                Guard.ThrowIf.Variable.IsNull(registrator);

                registrations.AddRange(registrator.GetRegistrations(typesProvider));
            }
        }

        return registrations;
    }
}
