using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ProductDescriptions.Generation.MemberGenerators
{
    /// <summary>
    /// Each implementation produces C# source fragments for one member of a generated description
    /// class.
    /// </summary>
    [Localizable(false)]
    public interface IDescriptionMemberGenerator
    {
        /// <summary>
        /// When false, callers must skip the three constructor methods; implementations may throw
        /// from them.
        /// </summary>
        bool HasConstructorParameter { get; }

        // e.g. "Type color"
        string GenerateConstructorParameter();

        // e.g. "this.color = color;"
        string GenerateConstructorParameterHandlingStatement();

        /// <summary>
        /// Returns an expression that converts the untyped passed reference into the constructor
        /// parameter type.
        /// </summary>
        string GenerateConstructorParameterPassing(string passedObjectReference);

        // e.g. "new DescriptionMember(typeof(Type), PresenceType.FullContent)"
        string GenerateDescriptionMemberInfoInstantiation();

        // e.g. "public Type Color { get; }"
        string GeneratePropertyImplementation();

        /// <summary>
        /// May be empty when the member has nothing to compare.
        /// </summary>
        string GeneratePropertyEqualityChecking();

        // e.g. "return color.Id != typedFamilies.Single().Id;"
        string GenerateNeedRebuildMethodBody();
    }
}
