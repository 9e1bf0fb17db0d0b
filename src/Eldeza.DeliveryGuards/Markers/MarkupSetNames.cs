/*
 * Collects, in attribute order, the string argument of each application of one given attribute on
 * a symbol and wraps each as a DeliverySetName; applications with another argument count or a
 * non-string argument are skipped.
 */
using System.ComponentModel;
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards.Markers
{
    /// <summary>
    /// Reads the set-name arguments of a delivery marker as ordered, case-sensitive identities.
    /// An unresolved marker type yields no set names.
    /// </summary>
    [Localizable(false)]
    internal static class MarkupSetNames
    {
        private static readonly ImmutableArray<DeliverySetName> None = ImmutableArray<DeliverySetName>.Empty;

        public static ImmutableArray<DeliverySetName> Read(
            ISymbol symbol,
            INamedTypeSymbol? attribute)
        {
            if (attribute is null)
            {
                return None;
            }

            // The builder is created only on the first match, so symbols without the marker get
            // the shared empty array and allocate nothing.
            ImmutableArray<DeliverySetName>.Builder? builder = null;
            foreach (var attributeData in symbol.GetAttributes())
            {
                // Symbol equality requires the exact resolved attribute type, so a derived
                // attribute class does not match; duplicate names are kept.
                if (SymbolEqualityComparer.Default.Equals(attributeData.AttributeClass, attribute)
                    && attributeData.ConstructorArguments.Length == 1
                    && attributeData.ConstructorArguments[0].Value is string setName)
                {
                    (builder ??= ImmutableArray.CreateBuilder<DeliverySetName>(1)).Add(new DeliverySetName(setName));
                }
            }

            return builder?.ToImmutable() ?? None;
        }
    }
}
