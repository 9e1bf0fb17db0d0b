/*
 * Maps the wrapper name "Absence" to an AbsenceMemberGenerator built from the inner family type
 * and the property name.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;

namespace Eldeza.ProductDescriptions.Generation.MemberGenerators
{
    public sealed class AbsenceWrapperGeneratorFactory : IFamilyWrapperGeneratorFactory
    {
        public string SupportedWrapperTypeName => "Absence";

        public IDescriptionMemberGenerator Create(INamedTypeSymbol innerFamilyType, string propertyName)
            => new AbsenceMemberGenerator(innerFamilyType, propertyName);
    }
}
