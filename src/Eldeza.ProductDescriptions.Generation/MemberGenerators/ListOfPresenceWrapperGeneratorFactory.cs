/*
 * Maps the wrapper name "Presence" to a ListOfPresenceMemberGenerator, which emits a list of
 * Presence<T> for the inner family type.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;

namespace Eldeza.ProductDescriptions.Generation.MemberGenerators
{
    public sealed class ListOfPresenceWrapperGeneratorFactory : IFamilyWrapperGeneratorFactory
    {
        public string SupportedWrapperTypeName => "Presence";

        public IDescriptionMemberGenerator Create(INamedTypeSymbol innerFamilyType, string propertyName)
            => new ListOfPresenceMemberGenerator(innerFamilyType, propertyName);
    }
}
