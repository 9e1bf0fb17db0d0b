/*
 * Caches each member's FamilyPropertyAttribute in one process-wide concurrent dictionary, keyed by
 * module and metadata token, so that separate MemberInfo objects for the same member share a
 * single cached entry.
 */
using System.Reflection;
using Eldeza.ModelsRepository.PredefinedFamilies;
using NonBlocking;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades;

internal static class FamilyPropertyAttributes
{
    private static readonly ConcurrentDictionary<(Module, int), FamilyPropertyAttribute> AttributesByMember = new();

    public static FamilyPropertyAttribute Get(MemberInfo member)
    {
        ThrowIf.Argument.IsNull(member, nameof(member));

        var key = (member.Module, member.MetadataToken);
        if (AttributesByMember.TryGetValue(key, out var found))
            return found;

        var attribute = member.GetCustomAttribute<FamilyPropertyAttribute>();
        // A member without the attribute throws here, and nothing is cached for it.
        ThrowIf.Variable.IsNull(attribute, nameof(attribute));
        // GetOrAdd keeps whichever value another thread stored first, so concurrent callers for
        // one member all receive the same instance.
        return AttributesByMember.GetOrAdd(key, attribute);
    }
}
