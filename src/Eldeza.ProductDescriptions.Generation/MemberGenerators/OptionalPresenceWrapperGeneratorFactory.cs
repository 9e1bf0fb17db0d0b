using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;

namespace Eldeza.ProductDescriptions.Generation.MemberGenerators
{
    /// <summary>
    /// Maps the "Presence" wrapper to the optional-presence generator.
    /// </summary>
    public sealed class OptionalPresenceWrapperGeneratorFactory : IFamilyWrapperGeneratorFactory
    {
        public string SupportedWrapperTypeName => "Presence";

        public IDescriptionMemberGenerator Create(INamedTypeSymbol innerFamilyType, string propertyName)
            => new OptionalPresenceMemberGenerator(innerFamilyType, propertyName);
    }
}
