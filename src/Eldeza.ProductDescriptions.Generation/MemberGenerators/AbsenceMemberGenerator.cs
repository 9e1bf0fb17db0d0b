/*
 * Produces the C# fragments for a member whose family is declared absent. The property is a
 * read-only `Absence<T>` that returns the shared `Instance`, so the generated type gets no
 * constructor argument and no equality term, and it never asks for a rebuild.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;

namespace Eldeza.ProductDescriptions.Generation.MemberGenerators
{
    public sealed class AbsenceMemberGenerator : IDescriptionMemberGenerator
    {
        private readonly string _familyTypeName;
        private readonly string _propertyName;

        public AbsenceMemberGenerator(INamedTypeSymbol familyType, string propertyName)
        {
            _familyTypeName = familyType.ToDisplayString();
            _propertyName = propertyName;
        }

        /// <summary>
        /// False here matches the three constructor methods below, which throw
        /// NotSupportedException instead of producing text.
        /// </summary>
        public bool HasConstructorParameter => false;

        public string GenerateConstructorParameter() => throw new System.NotSupportedException();
        public string GenerateConstructorParameterHandlingStatement() => throw new System.NotSupportedException();
        public string GenerateConstructorParameterPassing(string parameter) => throw new System.NotSupportedException();

        public string GenerateDescriptionMemberInfoInstantiation()
            => $"new DescriptionMember(typeof({_familyTypeName}), PresenceType.Absence)";

        public string GeneratePropertyImplementation()
            => $"public Absence<{_familyTypeName}> {_propertyName} => Absence<{_familyTypeName}>.Instance;";

        public string GeneratePropertyEqualityChecking()
            => string.Empty;

        /// <summary>
        /// The generated body returns false whatever the typed family list holds.
        /// </summary>
        public string GenerateNeedRebuildMethodBody()
            => "return false;";
    }
}
