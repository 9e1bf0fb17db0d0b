/*
 * Produces the C# fragments for a member holding at most one whole family object as a nullable
 * property. The passed list yields its first element or null, and equality uses the two-argument
 * Equals. The member is described with PresenceType.ListOfFullContent.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;

namespace Eldeza.ProductDescriptions.Generation.MemberGenerators
{
    internal sealed class OptionalMemberGenerator : IDescriptionMemberGenerator
    {
        private readonly string _familyTypeName;
        private readonly string _propertyName;

        public OptionalMemberGenerator(INamedTypeSymbol familyType, string propertyName)
        {
            // Requests the name with NullableFlowState.None; the '?' that marks the member
            // optional is appended by the templates below.
            _familyTypeName = familyType.ToDisplayString(NullableFlowState.None);
            _propertyName = propertyName;
        }

        public bool HasConstructorParameter => true;

        public string GenerateConstructorParameter() => $"{_familyTypeName}? {_propertyName}";

        public string GenerateConstructorParameterHandlingStatement() => $"this.{_propertyName} = {_propertyName};";

        /// <summary>
        /// FirstOrDefault yields the first element of the passed list as the family type, or null
        /// when the list is empty.
        /// </summary>
        public string GenerateConstructorParameterPassing(string passedObjectReference) =>
            $"((IReadOnlyList<IFamilyFacadeBase>) {passedObjectReference}).FirstOrDefault<{_familyTypeName}>()";

        public string GenerateDescriptionMemberInfoInstantiation()
            => $"new DescriptionMember(typeof({_familyTypeName}), PresenceType.ListOfFullContent)";

        public string GeneratePropertyImplementation() => $"public {_familyTypeName}? {_propertyName} {{ get; }}";

        /// <summary>
        /// Uses the two-argument Equals form rather than a member call, since either property may
        /// be null.
        /// </summary>
        public string GeneratePropertyEqualityChecking() => $"Equals({_propertyName}, other.{_propertyName})";

        /// <summary>
        /// Present needs exactly one typed family with the held family's id, absent needs none. For
        /// example a non-null value with 2 families gives true, null with 0 gives false.
        /// </summary>
        public string GenerateNeedRebuildMethodBody()
            => $@"
                if ({_propertyName} != null && typedFamilies.Count != 1)
                {{
                    return true;
                }}

                if ({_propertyName} == null && typedFamilies.Count != 0)
                {{
                    return true;
                }}
                return {_propertyName} != null && {_propertyName}.FamilyId != typedFamilies.Single().Id;";
    }
}
