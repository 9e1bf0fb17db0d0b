/*
 * Drops every registration whose component type implements IRequire<F> for some fixture F that is
 * not in the active list. The active list comes from ActiveFixtureCollector.
 */
using System.Linq;
using Eldeza.Container;
using Prisarix.Extensions;

namespace Eldeza.Core.Container.Implementation;

internal static class RegistrationFilter
{
    /// <summary>
    /// Keeps the registrations whose component needs no fixture or only active ones.
    /// </summary>
    internal static IReadOnlyList<IRegistration<TLifetimeTag>> Filter<TLifetimeTag>(
        IReadOnlyList<Type> activeFixtures,
        IReadOnlyList<IRegistration<TLifetimeTag>> registrations)
        where TLifetimeTag : Eldeza.Container.ILifetimeTag
    {
        Guard.ThrowIf.Argument.IsNull(activeFixtures);
        Guard.ThrowIf.Argument.IsNull(registrations);

        // Example: a component implementing IRequire<A> and IRequire<B> stays only if A and B are
        // both active. A component with no IRequire<> stays, because All over an empty sequence is
        // true.
        return registrations
            .Where(r => GetRequireFixtures(r.ComponentType).All(activeFixtures.Contains))
            .ToList();
    }

    private static IEnumerable<Type> GetRequireFixtures(Type type)
    {
        // IRequire<> has a single type parameter, so Single returns the fixture type.
        return type.GetInterfaces()
            .Where(i => i.IsEqualsToOpenGeneric(typeof(IRequire<>)))
            .Select(f => f.GetGenericArguments().Single());
    }
}
