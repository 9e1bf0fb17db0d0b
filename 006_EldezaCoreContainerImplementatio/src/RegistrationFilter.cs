using System.Linq;
using Prisarix.Extensions;

namespace Eldeza.Core.Container.Implementation;

/// <summary>
/// Relates registrations to the fixtures they need.
/// </summary>
internal static class RegistrationFilter
{
    private static IEnumerable<Type> GetRequireFixtures(Type type)
    {
        // One type may need several fixtures, one per IRequire<T>.
        return type.GetInterfaces()
            .Where(i => i.IsEqualsToOpenGeneric(typeof(IRequire<>)))
            .Select(f => f.GetGenericArguments().Single());
    }
}
