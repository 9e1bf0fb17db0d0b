/*
 * Pairs a wrapper type name with a way to build the member generator for a property whose family
 * type is wrapped in it.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;

namespace Eldeza.ProductDescriptions.Generation.MemberGenerators
{
    [Localizable(false)]
    public interface IFamilyWrapperGeneratorFactory
    {
        string SupportedWrapperTypeName { get; }

        IDescriptionMemberGenerator Create(INamedTypeSymbol familyType, string propertyName);
    }
}
