/*
 * Produces the C# fragments for a member that holds the whole family object. These are a
 * constructor parameter and a get-only property of the family type, an assignment from that
 * parameter, a cast of the passed object to the family type, and an Equals comparison of this
 * instance's property with the other's.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;

namespace Eldeza.ProductDescriptions.Generation.MemberGenerators
{
    public sealed class FullFamilyMemberGenerator : IDescriptionMemberGenerator
    {
        private readonly string _familyTypeName;
        private readonly string _propertyName;

        public FullFamilyMemberGenerator(INamedTypeSymbol familyType, string propertyName)
        {
            _familyTypeName = familyType.ToDisplayString();
            _propertyName = propertyName;
        }

        public bool HasConstructorParameter => true;

        public string GenerateConstructorParameter() => $"{_familyTypeName} {_propertyName}";

        public string GenerateConstructorParameterHandlingStatement() => $"this.{_propertyName} = {_propertyName};";

        /// <summary>
        /// For passedObjectReference "x" and family type "N.Color", this yields "(N.Color) x".
        /// </summary>
        public string GenerateConstructorParameterPassing(string passedObjectReference)
            => $"({_familyTypeName}) {passedObjectReference}";

        public string GenerateDescriptionMemberInfoInstantiation() =>
            $"new DescriptionMember(typeof({_familyTypeName}), PresenceType.FullContent)";

        public string GeneratePropertyImplementation() => $"public {_familyTypeName} {_propertyName} {{ get; }}";

        /// <summary>
        /// Yields a boolean expression such as "Color.Equals(other.Color)", which compares by the
        /// family type's Equals.
        /// </summary>
        public string GeneratePropertyEqualityChecking() => $"{_propertyName}.Equals(other.{_propertyName})";

        /// <summary>
        /// Requires exactly one typed family with the held family's id; changes of that family's
        /// content are tracked apart from this check.
        /// </summary>
        public string GenerateNeedRebuildMethodBody()
            => $@"
                if (typedFamilies.Count != 1)
                {{
                    return true;
                }}

                return {_propertyName}.FamilyId != typedFamilies.Single().Id;";
    }
}
