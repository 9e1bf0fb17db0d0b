using System.ComponentModel;
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards.Markers
{
    /// <summary>
    /// Resolved <c>[AssemblySet(...)]</c> markup.  When the attribute type does not resolve in the
    /// compilation, the markup cannot be read and no assembly belongs to any set.
    /// </summary>
    [Localizable(false)]
    internal sealed class AssemblySetMembership
    {
        /// <summary>
        /// Resolves to "Prisarix.Common.CodeConventions.Attributes.AssemblySetAttribute".
        /// </summary>
        public static readonly QualifiedTypeName AttributeName = DeliveryMarkup.AttributeName("AssemblySet");

        /// <summary>
        /// The short usage form shown in messages, without the Attribute suffix.
        /// </summary>
        private const string AttributeUsageName = "AssemblySet";

        private readonly INamedTypeSymbol? _attribute;

        private AssemblySetMembership(INamedTypeSymbol? attribute)
        {
            _attribute = attribute;
        }

        public bool CanRead => _attribute is not null;

        /// <summary>
        /// Resolved once per compilation; a missing attribute type leaves every assembly outside
        /// every set.
        /// </summary>
        public static AssemblySetMembership Resolve(Compilation compilation)
            => new(AttributeName.Resolve(compilation));

        /// <summary>
        /// Example: "EldezaApi" renders as [assembly: AssemblySet("EldezaApi")].
        /// </summary>
        public static string DescribeMarkup(string setName)
            => "[assembly: " + AttributeUsageName + "(\"" + setName + "\")]";

        public ImmutableArray<DeliverySetName> GetSetNames(IAssemblySymbol assembly)
            => MarkupSetNames.Read(assembly, _attribute);

        /// <summary>
        /// An assembly may carry several set markers; any one of them matching is enough.
        /// </summary>
        public bool BelongsTo(IAssemblySymbol assembly, DeliverySetName setName)
            => GetSetNames(assembly).Contains(setName);
    }
}
