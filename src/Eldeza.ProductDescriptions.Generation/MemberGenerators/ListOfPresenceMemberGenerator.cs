/*
 * Produces the C# fragments for a member holding a list of Presence<T> values, each built from a
 * (FamilyId, Type) pair. Lists are compared with SequenceEqual, and a rebuild is needed when the
 * held ids no longer match the typed families in count and order.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;

namespace Eldeza.ProductDescriptions.Generation.MemberGenerators
{
    internal sealed class ListOfPresenceMemberGenerator : IDescriptionMemberGenerator
    {
        private readonly string _familyTypeName;
        private readonly string _propertyName;

        public ListOfPresenceMemberGenerator(INamedTypeSymbol familyType, string propertyName)
        {
            _familyTypeName = familyType.ToDisplayString();
            _propertyName = propertyName;
        }

        public bool HasConstructorParameter => true;

        public string GenerateConstructorParameter() => $"IReadOnlyList<Presence<{_familyTypeName}>> {_propertyName}";

        public string GenerateConstructorParameterHandlingStatement() => $"this.{_propertyName} = {_propertyName};";

        /// <summary>
        /// The passed object is cast to a list of (FamilyId, Type) tuples, and each tuple becomes a
        /// Presence&lt;T&gt; from its id and type; ToList materialises the result.
        /// </summary>
        public string GenerateConstructorParameterPassing(string passedObjectReference) =>
            $"((IReadOnlyList<(FamilyId, Type)>) {passedObjectReference}).Select(idWithType => new Presence<{_familyTypeName}>(idWithType.Item1, idWithType.Item2)).ToList()";

        public string GenerateDescriptionMemberInfoInstantiation()
            => $"new DescriptionMember(typeof({_familyTypeName}), PresenceType.ListOfPresence)";

        public string GeneratePropertyImplementation()
            => $"public IReadOnlyList<Presence<{_familyTypeName}>> {_propertyName} {{ get; }}";

        public string GeneratePropertyEqualityChecking() => $"{_propertyName}.SequenceEqual(other.{_propertyName})";

        /// <summary>
        /// The generated body compares counts first, then ids position by position. Held ids [a, b]
        /// against families [a, c] return true at index 1, and [a, b] against [a, b] return false.
        /// </summary>
        public string GenerateNeedRebuildMethodBody()
            => $@"if ({_propertyName}.Count != typedFamilies.Count)
                {{
                    return true;
                }}
                int index = 0;
                foreach(var tf in typedFamilies)
                {{
                    if ({_propertyName}[index].Id != tf.Id)
                    {{
                        return true;
                    }}
                    index++;
                }}
                return false;";
    }
}
