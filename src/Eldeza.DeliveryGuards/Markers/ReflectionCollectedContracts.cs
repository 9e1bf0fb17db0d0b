/*
 * Decides whether a type takes part in a delivery set through a contract whose
 * ReflectionCollectedContract marker names that set. Resolve binds the marker type from one
 * compilation, and each instance caches set names per contract symbol, so an instance belongs to
 * that compilation. FindParticipationContract, used by the registration closure, checks the type's
 * attribute classes, then its base classes, then its interfaces, and returns the first collected
 * contract it finds.
 */
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards.Markers
{
    /// <summary>
    /// Resolved <c>[ReflectionCollectedContract("set")]</c> markup.  A contract is collected for
    /// a set when its marker names that set; an unresolved marker type reads as no set names.
    /// </summary>
    [Localizable(false)]
    internal sealed class ReflectionCollectedContracts
    {
        /// <summary>
        /// Resolves to
        /// "Prisarix.Common.CodeConventions.Attributes.ReflectionCollectedContractAttribute".
        /// </summary>
        public static readonly QualifiedTypeName AttributeName = DeliveryMarkup.AttributeName("ReflectionCollectedContract");

        private const string AttributeUsageName = "ReflectionCollectedContract";

        private readonly INamedTypeSymbol? _attribute;
        /// <summary>
        /// Keyed by symbol equality; GetOrAdd may run the read more than once for a key under
        /// concurrency, which only repeats the same read.
        /// </summary>
        private readonly ConcurrentDictionary<INamedTypeSymbol, ImmutableArray<DeliverySetName>> _setNames =
            new(SymbolEqualityComparer.Default);

        private ReflectionCollectedContracts(INamedTypeSymbol? attribute)
        {
            _attribute = attribute;
        }

        public bool CanRead => _attribute is not null;

        public static ReflectionCollectedContracts Resolve(Compilation compilation)
            => new(AttributeName.Resolve(compilation));

        public static string DescribeMarkup()
            => "[" + AttributeUsageName + "]";

        public static string DescribeMarkup(string setName)
            => "[" + AttributeUsageName + "(\"" + setName + "\")]";

        public bool IsCollectedFor(INamedTypeSymbol contract, DeliverySetName setName)
            => GetSetNames(contract).Contains(setName);

        /// <summary>
        /// Stops at the first matching set; an empty setNames returns false.
        /// </summary>
        public bool IsCollectedForAny(INamedTypeSymbol contract, ImmutableArray<DeliverySetName> setNames)
        {
            foreach (var setName in setNames)
            {
                if (IsCollectedFor(contract, setName))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Finds the contract through which a type participates in a set: one of its attribute
        /// classes, base types or implemented interfaces that is collected for that set.
        /// </summary>
        public INamedTypeSymbol? FindParticipationContract(INamedTypeSymbol type, DeliverySetName setName)
        {
            // The order only decides which contract is returned: an attribute class wins over a
            // base class, and a base class wins over an interface, even when several are
            // collected.
            foreach (var attribute in type.GetAttributes())
            {
                var attributeClass = attribute.AttributeClass;
                if (attributeClass is not null && IsCollectedFor(attributeClass, setName))
                {
                    return attributeClass;
                }
            }

            // Walks the whole base chain, so a collected contract several levels up still makes
            // the type participate.
            for (var baseType = type.BaseType; baseType is not null; baseType = baseType.BaseType)
            {
                if (IsCollectedFor(baseType, setName))
                {
                    return baseType;
                }
            }

            // AllInterfaces also covers interfaces inherited through base types and through other
            // interfaces.
            foreach (var implemented in type.AllInterfaces)
            {
                if (IsCollectedFor(implemented, setName))
                {
                    return implemented;
                }
            }

            return null;
        }

        private ImmutableArray<DeliverySetName> GetSetNames(INamedTypeSymbol contract)
        {
            // Read on first request per contract; with no resolved marker the read yields an empty
            // array, so nothing counts as collected.
            return _setNames.GetOrAdd(
                contract, key => MarkupSetNames.Read(key, _attribute));
        }
    }
}
