using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Eldeza.DeliveryGuards.Generation;
using Eldeza.DeliveryGuards.Markers;
using Microsoft.CodeAnalysis;

namespace Eldeza.DeliveryGuards.Analysis
{
    /// <summary>
    /// Describes a query that asks the registered types provider for the types it knows, together with the kind
    /// and contract whose markup is required.
    /// </summary>
    /// <remarks>
    /// The property queries ask for everything without naming a contract.
    /// </remarks>
    [Localizable(false)]
    internal sealed class TypesProviderReflectionQuery
    {
        public TypesProviderReflectionQuery(
            QualifiedTypeName declaringType,
            string name,
            TypesProviderReflectionQueryKind kind,
            int genericArity,
            int parameterCount,
            TypesProviderReflectionQueryContractPosition contractPosition)
        {
            DeclaringType = declaringType;
            Name = name;
            Kind = kind;
            GenericArity = genericArity;
            ParameterCount = parameterCount;
            ContractPosition = contractPosition;
        }

        /// <summary>The interface that declares the query.</summary>
        public QualifiedTypeName DeclaringType { get; }

        /// <summary>The member name of the query.</summary>
        public string Name { get; }

        /// <summary>Whether the query is a property access or a method invocation.</summary>
        public TypesProviderReflectionQueryKind Kind { get; }

        /// <summary>The number of type parameters a method query declares, 0 for properties and non-generic methods.</summary>
        public int GenericArity { get; }

        /// <summary>The number of parameters a method query declares, 0 for properties.</summary>
        public int ParameterCount { get; }

        /// <summary>Where the contract whose markup is required is bound.</summary>
        public TypesProviderReflectionQueryContractPosition ContractPosition { get; }

        /// <summary>
        /// True when the member has this query's name and kind. A method query ignores the parameters.
        /// </summary>
        public bool MatchesCall(ISymbol member)
        {
            // Names compare ordinally, so a member differing only in case never matches a query.
            if (!string.Equals(member.Name, Name, StringComparison.Ordinal))
            {
                return false;
            }

            if (Kind == TypesProviderReflectionQueryKind.Property)
            {
                return member is IPropertySymbol;
            }

            // Arity separates the generic TypesWithBase<T>() from TypesWithBase(Type), which share
            // a name; parameters are not checked here, so a call to any overload of the right
            // arity still matches.
            return member is IMethodSymbol method && method.Arity == GenericArity;
        }

        /// <summary>
        /// True when the member is declared with this query's name, kind and parameter count.
        /// </summary>
        public bool MatchesDeclaration(ISymbol member)
        {
            if (!MatchesCall(member))
            {
                return false;
            }

            // Only declarations are held to the catalog parameter count, so an overload with extra
            // parameters is treated as a different member here but still matches a call.
            return Kind == TypesProviderReflectionQueryKind.Property
                || member is IMethodSymbol method && method.Parameters.Length == ParameterCount;
        }

        /// <summary>
        /// Describes the query for diagnostic messages, the declaring type followed by the member.
        /// </summary>
        public string Describe()
        {
            // For example, a catalog entry for TypesWithBase(Type) reads as the declaring metadata
            // name followed by ".TypesWithBase(arg)".
            return DeclaringType.MetadataName + "." + DescribeMember();
        }

        /// <summary>
        /// Describes the member without the declaring type, for example <c>TypesWithAttribute&lt;T&gt;()</c>.
        /// </summary>
        public string DescribeMember()
        {
            if (Kind == TypesProviderReflectionQueryKind.Property)
            {
                // Properties carry no placeholders because their arity and parameter count are
                // always 0.
                return Name + " (property)";
            }

            var description = new StringBuilder(Name);
            // Non-generic methods get no angle brackets at all, while the parentheses are always
            // written, even when empty.
            if (GenericArity > 0)
            {
                AppendPlaceholders(description, GenericArity, '<', '>', "T");
            }

            AppendPlaceholders(description, ParameterCount, '(', ')', "arg");
            return description.ToString();
        }

        /// <summary>
        /// Placeholders are numbered only when there are two or more: arity 1 gives &lt;T&gt;,
        /// arity 2 gives &lt;T1, T2&gt;, and count 0 gives just the brackets.
        /// </summary>
        private static void AppendPlaceholders(
            StringBuilder description,
            int count,
            char open,
            char close,
            string placeholder)
        {
            description.Append(open);
            for (var position = 0; position < count; position++)
            {
                if (position > 0)
                {
                    description.Append(", ");
                }

                description.Append(placeholder);
                if (count > 1)
                {
                    description.Append((position + 1).ToString(CultureInfo.InvariantCulture));
                }
            }

            description.Append(close);
        }
    }

    /// <summary>
    /// Catalogs the types provider reflection queries the analyzer understands.
    /// </summary>
    [Localizable(false)]
    internal static class TypesProviderReflectionQueries
    {
        private static TypesProviderReflectionQuery Property(QualifiedTypeName declaringType, string name)
        {
            return new TypesProviderReflectionQuery(
                declaringType,
                name,
                TypesProviderReflectionQueryKind.Property,
                0,
                0,
                TypesProviderReflectionQueryContractPosition.Unbound);
        }

        private static TypesProviderReflectionQuery Method(
            QualifiedTypeName declaringType,
            string name,
            int genericArity,
            int parameterCount,
            TypesProviderReflectionQueryContractPosition contractPosition)
        {
            return new TypesProviderReflectionQuery(
                declaringType,
                name,
                TypesProviderReflectionQueryKind.Method,
                genericArity,
                parameterCount,
                contractPosition);
        }

        /// <summary>
        /// Assemblies is private yet listed in All, so it is matched and reported as unbound
        /// without being referenced by name elsewhere.
        /// </summary>
        private static readonly TypesProviderReflectionQuery Assemblies =
            Property(EldezaCoreContainerMetadata.TypesProvider, "Assemblies");

        /// <summary><c>TypesProvider.Types</c>.</summary>
        public static readonly TypesProviderReflectionQuery Types =
            Property(EldezaCoreContainerMetadata.TypesProvider, "Types");

        /// <summary><c>TypesProvider.EnumerateTypes()</c>.</summary>
        public static readonly TypesProviderReflectionQuery EnumerateTypes =
            Method(EldezaCoreContainerMetadata.TypesProvider, "EnumerateTypes", 0, 0, TypesProviderReflectionQueryContractPosition.Unbound);

        /// <summary><c>TypesProvider.TypesWithAttribute&lt;T&gt;()</c>.</summary>
        public static readonly TypesProviderReflectionQuery TypesWithAttribute =
            Method(EldezaCoreContainerMetadata.TypesProvider, "TypesWithAttribute", 1, 0, TypesProviderReflectionQueryContractPosition.FirstTypeArgument);

        /// <summary><c>TypesProvider.TypesWithBase&lt;T&gt;()</c>.</summary>
        public static readonly TypesProviderReflectionQuery TypesWithBase =
            Method(EldezaCoreContainerMetadata.TypesProvider, "TypesWithBase", 1, 0, TypesProviderReflectionQueryContractPosition.FirstTypeArgument);

        /// <summary><c>TypesProvider.TypesWithBase(Type)</c>.</summary>
        public static readonly TypesProviderReflectionQuery TypesWithBaseByType =
            Method(EldezaCoreContainerMetadata.TypesProvider, "TypesWithBase", 0, 1, TypesProviderReflectionQueryContractPosition.TypeOfArgument);

        /// <summary>
        /// Queries on TypeEnumeration stay private; they are reached only through All and
        /// DeclaringTypes.
        /// </summary>
        private static readonly TypesProviderReflectionQuery WithAttribute =
            Method(EldezaCoreContainerMetadata.TypeEnumeration, "WithAttribute", 1, 0, TypesProviderReflectionQueryContractPosition.FirstTypeArgument);

        private static readonly TypesProviderReflectionQuery WhereAssignableTo =
            Method(EldezaCoreContainerMetadata.TypeEnumeration, "WhereAssignableTo", 1, 0, TypesProviderReflectionQueryContractPosition.FirstTypeArgument);

        /// <summary>
        /// This shares its name with WhereAssignableTo and is told apart only by arity 0 versus 1.
        /// </summary>
        private static readonly TypesProviderReflectionQuery WhereAssignableToByType =
            Method(EldezaCoreContainerMetadata.TypeEnumeration, "WhereAssignableTo", 0, 1, TypesProviderReflectionQueryContractPosition.TypeOfArgument);

        /// <summary><c>InstanceFactory.GetInstances&lt;TBase, TImplementation&gt;()</c>.</summary>
        public static readonly TypesProviderReflectionQuery GetInstances =
            Method(EldezaCoreContainerMetadata.InstanceFactory, "GetInstances", 2, 0, TypesProviderReflectionQueryContractPosition.SecondTypeArgument);

        /// <summary>Every catalog query.</summary>
        public static readonly ImmutableArray<TypesProviderReflectionQuery> All = ImmutableArray.Create(
            Assemblies,
            Types,
            EnumerateTypes,
            TypesWithAttribute,
            TypesWithBase,
            TypesWithBaseByType,
            WithAttribute,
            WhereAssignableTo,
            WhereAssignableToByType,
            GetInstances);

        /// <summary>The distinct types that declare the catalog queries.</summary>
        public static readonly ImmutableArray<QualifiedTypeName> DeclaringTypes = All
            .Select(query => query.DeclaringType)
            .Distinct()
            .ToImmutableArray();
    }
}
