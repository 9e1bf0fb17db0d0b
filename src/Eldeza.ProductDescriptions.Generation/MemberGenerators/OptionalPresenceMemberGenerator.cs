/*
 * Produces the C# fragments for a member holding at most one Presence<T>. The first (FamilyId,
 * Type) pair of the passed list becomes the value, or null when the list is empty, and the member
 * is described with PresenceType.ListOfPresence.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;

namespace Eldeza.ProductDescriptions.Generation.MemberGenerators
{
    internal sealed class OptionalPresenceMemberGenerator : IDescriptionMemberGenerator
    {
        private readonly string _familyTypeName;
        private readonly string _propertyName;

        public OptionalPresenceMemberGenerator(INamedTypeSymbol familyType, string propertyName)
        {
            _familyTypeName = familyType.ToDisplayString();
            _propertyName = propertyName;
        }

        public bool HasConstructorParameter => true;

        public string GenerateConstructorParameter() => $"Presence<{_familyTypeName}>? {_propertyName}";

        public string GenerateConstructorParameterHandlingStatement() => $"this.{_propertyName} = {_propertyName};";

        public string GenerateConstructorParameterPassing(string passedObjectReference) =>
            $"((IReadOnlyList<(FamilyId, Type)>) {passedObjectReference}).Select(idWithType => new Presence<{_familyTypeName}>(idWithType.Item1, idWithType.Item2)).FirstOrDefault()";

        public string GenerateDescriptionMemberInfoInstantiation()
            => $"new DescriptionMember(typeof({_familyTypeName}), PresenceType.ListOfPresence)";

        public string GeneratePropertyImplementation()
            => $"public Presence<{_familyTypeName}>? {_propertyName} {{ get; }}";

        /// <summary>
        /// The two-argument Equals form avoids a member call on a property that may be null.
        /// </summary>
        public string GeneratePropertyEqualityChecking() => $"Equals({_propertyName}, other.{_propertyName})";

        /// <summary>
        /// The generated body covers four cases. Null with no families gives false, and null with
        /// any family gives true. A value with exactly one family compares their ids, and a value
        /// with zero or several families gives true.
        /// </summary>
        public string GenerateNeedRebuildMethodBody()
            => $@"
                if ({_propertyName} == null)
                {{
                    if(typedFamilies.Count != 0)
                    {{
                        return true;
                    }}
                }}
                else 
                {{
                    if (typedFamilies.Count == 1)
                    {{
                        return {_propertyName}.Id != typedFamilies.Single().Id;
                    }}
                    return true;
                }}
                return false;
                ";
    }
}
