/*
 * Finds the fixture types that are active. It scans the provided types for
 * FixtureActivateAttribute and creates each marked type with its parameterless constructor. When
 * that instance reports Activated, it gathers the type argument of every IActivate<T> interface
 * the type implements. RootLifetimeConfigurator uses the result to filter registrations.
 */
using System.Linq;
using System.Reflection;
using Eldeza.Core.Container.Attributes;
using Prisarix.Extensions;

namespace Eldeza.Core.Container.Implementation;

internal static class ActiveFixtureCollector
{
    internal static IReadOnlyList<Type> Collect(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        var result = new List<Type>();

        foreach (var type in typesProvider.Types)
        {
            if (type.GetCustomAttribute<FixtureActivateAttribute>() == null)
            {
                continue;
            }

            // Each marked type needs a public parameterless constructor and must implement
            // IActivate; otherwise creation or the cast throws.
            var registrator = (IActivate?)Activator.CreateInstance(type);
            Guard.ThrowIf.Variable.IsNull(registrator);

            if (registrator.Activated())
            {
                // A type that implements several IActivate<T> interfaces contributes one fixture
                // for each of them.
                var activeFixtures = type.GetInterfaces()
                    .Where(i => i.IsEqualsToOpenGeneric(typeof(IActivate<>)))
                    .Select(i => i.GetGenericArguments().First());
                result.AddRange(activeFixtures);
            }
        }

        return result;
    }
}
