/*
 * Maps the wrapper name "Presence" to a PresenceMemberGenerator, which emits a single required
 * Presence<T> for the inner family type.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;

namespace Eldeza.ProductDescriptions.Generation.MemberGenerators
{
    public sealed class PresenceWrapperGeneratorFactory : IFamilyWrapperGeneratorFactory
    {
        public string SupportedWrapperTypeName => "Presence";

        public IDescriptionMemberGenerator Create(INamedTypeSymbol innerFamilyType, string propertyName)
            => new PresenceMemberGenerator(innerFamilyType, propertyName);
    }
}
