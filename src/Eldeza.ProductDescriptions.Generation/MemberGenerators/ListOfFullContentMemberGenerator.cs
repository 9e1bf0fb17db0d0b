/*
 * Produces the C# fragments for a member holding a read-only list of whole family objects. These
 * are an IReadOnlyList<T> parameter and property, an assignment in the constructor, an
 * element-by-element comparison with SequenceEqual, and a ListOfFullContent member description.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.CodeAnalysis;

namespace Eldeza.ProductDescriptions.Generation.MemberGenerators
{
    internal sealed class ListOfFullContentMemberGenerator : IDescriptionMemberGenerator
    {
        private readonly string _familyTypeName;
        private readonly string _propertyName;

        public ListOfFullContentMemberGenerator(INamedTypeSymbol familyType, string propertyName)
        {
            _familyTypeName = familyType.ToDisplayString();
            _propertyName = propertyName;
        }

        public bool HasConstructorParameter => true;

        public string GenerateConstructorParameter() => $"IReadOnlyList<{_familyTypeName}> {_propertyName}";

        public string GenerateConstructorParameterHandlingStatement() => $"this.{_propertyName} = {_propertyName};";

        /// <summary>
        /// The generated expression treats the passed object as a list of IFamilyFacadeBase and
        /// casts each element to the family type with LINQ Cast. Cast throws InvalidCastException
        /// once an element of another type is reached.
        /// </summary>
        public string GenerateConstructorParameterPassing(string passedObjectReference) =>
            $"((IReadOnlyList<IFamilyFacadeBase>) {passedObjectReference}).Cast<{_familyTypeName}>()";

        public string GenerateDescriptionMemberInfoInstantiation()
            => $"new DescriptionMember(typeof({_familyTypeName}), PresenceType.ListOfFullContent)";

        public string GeneratePropertyImplementation() =>
            $"public IReadOnlyList<{_familyTypeName}> {_propertyName} {{ get; }}";

        public string GeneratePropertyEqualityChecking() => $"{_propertyName}.SequenceEqual(other.{_propertyName})";

        /// <summary>
        /// The generated body returns false only when both the typed families and the held list are
        /// empty; for example, counts 0 and 2 give true.
        /// </summary>
        public string GenerateNeedRebuildMethodBody()
            => $@"
                if (typedFamilies.Count != 0 || {_propertyName}.Count != 0)
                {{
                    return true;
                }}
                return false;";
    }
}
