/*
 * Holds a namespace and a simple type name, and derives from them a dotted metadata name, a
 * global::-prefixed name for emitted code, a lookup in a compilation and a structural match
 * against a symbol. Equality and hashing use the ordinal metadata name.
 */
using System;
using System.ComponentModel;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards
{
    /// <summary>
    /// A named type the machinery addresses by metadata name.  Kept as data, not as compiled
    /// type references, so the same names render into code generation and resolve against any
    /// compilation without a compile-time dependency.
    /// </summary>
    [Localizable(false)]
    internal sealed class QualifiedTypeName : IEquatable<QualifiedTypeName>
    {
        public QualifiedTypeName(string containingNamespace, string name)
        {
            Namespace = containingNamespace;
            Name = name;
        }

        public string Namespace { get; }

        public string Name { get; }

        /// <summary>
        /// Example: "Eldeza.Core.Container" with "TypeEnumeration" gives
        /// "Eldeza.Core.Container.TypeEnumeration"; no nested-type "+" form is ever built.
        /// </summary>
        public string MetadataName => Namespace + "." + Name;

        public string GlobalName => "global::" + MetadataName;

        public static bool operator ==(QualifiedTypeName? left, QualifiedTypeName? right)
            => Equals(left, right);

        public static bool operator !=(QualifiedTypeName? left, QualifiedTypeName? right)
            => !(left == right);

        /// <summary>
        /// GetTypeByMetadataName returns null when no type has that name, or when more than one
        /// visible type does, so callers must handle null.
        /// </summary>
        public INamedTypeSymbol? Resolve(Compilation compilation)
            => compilation.GetTypeByMetadataName(MetadataName);

        /// <summary>
        /// Compares parts instead of resolving, so it works for symbols from any compilation;
        /// nested types never match, and a generic type matches only when Name carries its arity
        /// suffix, such as "`1".
        /// </summary>
        public bool Matches(ITypeSymbol? type)
            => type is INamedTypeSymbol named
                && named.ContainingType is null
                && string.Equals(named.MetadataName, Name, StringComparison.Ordinal)
                && string.Equals(named.ContainingNamespace?.ToDisplayString(), Namespace, StringComparison.Ordinal);

        public bool Equals(QualifiedTypeName? other)
            => other is not null && string.Equals(MetadataName, other.MetadataName, StringComparison.Ordinal);

        public override bool Equals(object? obj)
            => obj is QualifiedTypeName typeName && Equals(typeName);

        public override int GetHashCode()
            => StringComparer.Ordinal.GetHashCode(MetadataName);

        public override string ToString() => MetadataName;
    }
}
