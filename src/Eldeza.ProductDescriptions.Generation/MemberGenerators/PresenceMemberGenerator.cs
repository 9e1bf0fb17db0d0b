/*
 * Produces the C# fragments for a member that records only a family's id and type as a required
 * Presence<T>. The value is built from a (FamilyId, Type) tuple passed as an object and compared
 * with Equals.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;

namespace Eldeza.ProductDescriptions.Generation.MemberGenerators
{
    public sealed class PresenceMemberGenerator : IDescriptionMemberGenerator
    {
        private readonly string _familyTypeName;
        private readonly string _propertyName;

        public PresenceMemberGenerator(INamedTypeSymbol familyType, string propertyName)
        {
            _familyTypeName = familyType.ToDisplayString();
            _propertyName = propertyName;
        }

        public bool HasConstructorParameter => true;

        public string GenerateConstructorParameter() => $"Presence<{_familyTypeName}> {_propertyName}";

        public string GenerateConstructorParameterHandlingStatement() => $"this.{_propertyName} = {_propertyName};";

        /// <summary>
        /// The passed object is cast to the tuple twice: once to read Item1 as the id and once to
        /// read Item2 as the type. For "x", the text contains two casts of x.
        /// </summary>
        public string GenerateConstructorParameterPassing(string passedObjectReference) =>
            $"new Presence<{_familyTypeName}>((((FamilyId, Type)) {passedObjectReference}).Item1, (((FamilyId, Type)) {passedObjectReference}).Item2)";

        public string GenerateDescriptionMemberInfoInstantiation()
            => $"new DescriptionMember(typeof({_familyTypeName}), PresenceType.Presence)";

        public string GeneratePropertyImplementation() => $"public Presence<{_familyTypeName}> {_propertyName} {{ get; }}";

        public string GeneratePropertyEqualityChecking() => $"{_propertyName}.Equals(other.{_propertyName})";

        /// <summary>
        /// The generated body needs exactly one typed family whose id equals the held id. Zero or
        /// two families, or a different id, return true.
        /// </summary>
        public string GenerateNeedRebuildMethodBody()
            => $@"
                if(typedFamilies.Count != 1)
                {{
                    return true;                    
                }}
                var family = typedFamilies.Single();

                if ({_propertyName}.Id != family.Id)
                {{
                    return true;
                }}
                return false;";
    }
}
