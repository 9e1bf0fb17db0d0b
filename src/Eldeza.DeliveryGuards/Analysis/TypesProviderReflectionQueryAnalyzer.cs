using System;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using Eldeza.DeliveryGuards.Generation;
using Eldeza.DeliveryGuards.Markers;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Diagnostics;
using Microsoft.CodeAnalysis.Operations;

namespace Eldeza.DeliveryGuards.Analysis
{
    /// <summary>
    /// Analyzes calls and property reads on the registered Eldeza Core types provider reflection queries and
    /// reports queries whose contract cannot be verified.
    /// </summary>
    /// <remarks>
    /// Reports CW2009 when a query names a contract that is not marked as reflection-collected for any set of
    /// the assembly, and CW2010 when a query names no contract at all.
    /// </remarks>
    [Localizable(false)]
    [DiagnosticAnalyzer(LanguageNames.CSharp)]
    public sealed class TypesProviderReflectionQueryAnalyzer : DiagnosticAnalyzer
    {
        /// <inheritdoc/>
        public override ImmutableArray<DiagnosticDescriptor> SupportedDiagnostics { get; } = ImmutableArray.Create(
            TypesProviderReflectionQueryDiagnostics.UnmarkedTypesProviderReflectionQueryContractRule,
            TypesProviderReflectionQueryDiagnostics.UnboundTypesProviderReflectionQueryRule);

        /// <inheritdoc/>
        public override void Initialize(AnalysisContext context)
        {
            // Generated code is neither analyzed nor reported on.
            context.ConfigureGeneratedCodeAnalysis(GeneratedCodeAnalysisFlags.None);
            context.EnableConcurrentExecution();
            context.RegisterCompilationStartAction(RegisterTypesProviderReflectionQueryAnalysis);
        }

        private static void RegisterTypesProviderReflectionQueryAnalysis(CompilationStartAnalysisContext context)
        {
            // Each early return below registers no action, so the whole compilation stays silent
            // rather than reporting with partial knowledge.
            if (!EldezaApiValidation.IsEnabled(context.Options))
            {
                return;
            }

            var contracts = ReflectionCollectedContracts.Resolve(context.Compilation);
            if (!contracts.CanRead)
            {
                return;
            }

            // An assembly that belongs to no delivery set has no set to check markup against, so
            // nothing is reported.
            var declaredSets = AssemblySetMembership.Resolve(context.Compilation)
                .GetSetNames(context.Compilation.Assembly);
            if (declaredSets.Length == 0)
            {
                return;
            }

            var matcher = TypesProviderReflectionQueryMatcher.Create(context.Compilation);
            // When none of the declaring interfaces resolve, no member could ever match a query.
            if (!matcher.CanMatch)
            {
                return;
            }

            context.RegisterOperationAction(
                operationContext => AnalyzeTypesProviderReflectionQuery(operationContext, matcher, contracts, declaredSets),
                OperationKind.Invocation,
                OperationKind.PropertyReference);
        }

        private static void AnalyzeTypesProviderReflectionQuery(
            OperationAnalysisContext context,
            TypesProviderReflectionQueryMatcher matcher,
            ReflectionCollectedContracts contracts,
            ImmutableArray<DeliverySetName> declaredSets)
        {
            // Only invocations and property reads are registered, so the discard arm is a guard
            // for any other operation kind.
            ISymbol? member = context.Operation switch
            {
                IInvocationOperation invocation => invocation.TargetMethod,
                IPropertyReferenceOperation propertyReference => propertyReference.Property,
                _ => null,
            };

            if (member is null || matcher.FindQuery(member) is not { } query)
            {
                return;
            }

            // Property queries always resolve to no contract, because ResolveContract needs an
            // invocation, and so they go down the unbound path.
            var contract = ResolveContract(context.Operation, query.ContractPosition);
            if (contract is null)
            {
                ReportUnboundTypesProviderReflectionQuery(context, matcher, query, declaredSets);
                return;
            }

            if (contract is ITypeParameterSymbol or IErrorTypeSymbol)
            {
                // A type parameter used in an outer provider-query implementation is checked at its use sites.
                return;
            }

            // OriginalDefinition lets a constructed generic such as IFoo<int> be checked by the
            // markup on IFoo<T>; contracts that are not named types, such as arrays, always fall
            // through to the report.
            if (contract is INamedTypeSymbol namedContract
                && contracts.IsCollectedForAny(namedContract.OriginalDefinition, declaredSets))
            {
                return;
            }

            context.ReportDiagnostic(Diagnostic.Create(
                TypesProviderReflectionQueryDiagnostics.UnmarkedTypesProviderReflectionQueryContractRule,
                GetTypesProviderReflectionQueryLocation(context.Operation),
                contract.ToDisplayString(),
                Join(declaredSets)));
        }

        private static void ReportUnboundTypesProviderReflectionQuery(
            OperationAnalysisContext context,
            TypesProviderReflectionQueryMatcher matcher,
            TypesProviderReflectionQuery query,
            ImmutableArray<DeliverySetName> declaredSets)
        {
            // The member whose body holds the operation is the one whose containing type is
            // checked, so forwarding calls inside an implementing type are not reported.
            if (matcher.ImplementsTypesProviderReflectionQueries(context.ContainingSymbol.ContainingType))
            {
                // A provider-query implementation forwards a contract bound at its callers; each use site is checked.
                return;
            }

            context.ReportDiagnostic(Diagnostic.Create(
                TypesProviderReflectionQueryDiagnostics.UnboundTypesProviderReflectionQueryRule,
                GetTypesProviderReflectionQueryLocation(context.Operation),
                query.Name,
                TypesProviderReflectionQueryDiagnostics.DescribeAccess(query.Kind),
                Join(declaredSets)));
        }

        private static string Join(ImmutableArray<DeliverySetName> setNames)
        {
            return string.Join(", ", setNames.Select(setName => setName.Value));
        }

        private static ITypeSymbol? ResolveContract(
            IOperation operation,
            TypesProviderReflectionQueryContractPosition contractPosition)
        {
            if (operation is not IInvocationOperation invocation)
            {
                return null;
            }

            var typeArguments = invocation.TargetMethod.TypeArguments;
            // An arity mismatch yields null, which is then reported as unbound instead of
            // throwing.
            return contractPosition switch
            {
                TypesProviderReflectionQueryContractPosition.FirstTypeArgument =>
                    typeArguments.Length == 1 ? typeArguments[0] : null,
                TypesProviderReflectionQueryContractPosition.SecondTypeArgument =>
                    typeArguments.Length == 2 ? typeArguments[1] : null,
                TypesProviderReflectionQueryContractPosition.TypeOfArgument =>
                    FindTypeOfArgument(invocation),
                _ => null,
            };
        }

        /// <summary>
        /// Only the first argument that is a typeof, seen through conversions, binds the contract;
        /// a Type passed in a variable binds nothing and is reported as unbound.
        /// </summary>
        private static ITypeSymbol? FindTypeOfArgument(IInvocationOperation invocation)
        {
            foreach (var argument in invocation.Arguments)
            {
                if (UnwrapConversions(argument.Value) is ITypeOfOperation typeOf)
                {
                    return typeOf.TypeOperand;
                }
            }

            return null;
        }

        private static IOperation UnwrapConversions(IOperation operation)
        {
            // Implicit conversions, such as a boxing or reference conversion to the parameter
            // type, wrap the typeof, so they are peeled off.
            while (operation is IConversionOperation conversion)
            {
                operation = conversion.Operand;
            }

            return operation;
        }

        private static Location GetTypesProviderReflectionQueryLocation(IOperation operation)
        {
            // The diagnostic is placed on the member name, for example TypesWithBase in
            // provider.TypesWithBase<Foo>(), and falls back to the whole syntax for other shapes.
            return operation.Syntax switch
            {
                InvocationExpressionSyntax { Expression: MemberAccessExpressionSyntax memberAccess } =>
                    memberAccess.Name.GetLocation(),
                MemberAccessExpressionSyntax memberAccess => memberAccess.Name.GetLocation(),
                _ => operation.Syntax.GetLocation(),
            };
        }
    }

    /// <summary>
    /// Contains maintainer-facing diagnostic metadata for the Eldeza Core types provider reflection queries.
    /// </summary>
    [Localizable(false)]
    internal static class TypesProviderReflectionQueryDiagnostics
    {
        /// <summary>Describes a method query.</summary>
        public const string MethodCallVerb = "enumerates";

        /// <summary>Describes a property query.</summary>
        public const string PropertyAccessVerb = "exposes";

        /// <summary>
        /// This is kept as a constant so that the message can name the same ID it suppresses.
        /// </summary>
        private const string UnboundTypesProviderReflectionQueryRuleId = "CW2010";

        /// <summary>The verb that describes the query kind in diagnostic messages.</summary>
        public static string DescribeAccess(TypesProviderReflectionQueryKind kind)
        {
            return kind == TypesProviderReflectionQueryKind.Property ? PropertyAccessVerb : MethodCallVerb;
        }

        /// <summary>A query names a contract with no reflection-collected markup for the target set.</summary>
        public static readonly DiagnosticDescriptor UnmarkedTypesProviderReflectionQueryContractRule =
            new DiagnosticDescriptor(
                "CW2009",
                "Types provider is queried by a contract that is not marked as reflection-collected",
                "The types provider is queried by {0}, but {0} is not marked with "
                + ReflectionCollectedContracts.DescribeMarkup()
                + " for any set of this assembly ({1}), so nothing guarantees that its types reach the "
                + "registered types provider. Mark {0} where it is declared or stop querying the types "
                + "provider by it",
                "Architecture",
                Microsoft.CodeAnalysis.DiagnosticSeverity.Warning,
                true);

        /// <summary>
        /// A query asks the types provider for its contents as a whole, so no contract can be checked.
        /// </summary>
        public static readonly DiagnosticDescriptor UnboundTypesProviderReflectionQueryRule =
            new DiagnosticDescriptor(
                UnboundTypesProviderReflectionQueryRuleId,
                "Types provider reflection query has no statically known contract to check",
                "{0} {1} the types provider contents as a whole without naming a contract, so no guard can "
                + "tell which types are needed here. Query by a contract marked with "
                + ReflectionCollectedContracts.DescribeMarkup()
                + " for a set of this assembly ({2}), for example with "
                + TypesProviderReflectionQueries.TypesWithAttribute.DescribeMember()
                + " or "
                + TypesProviderReflectionQueries.TypesWithBase.DescribeMember()
                + ", or suppress " + UnboundTypesProviderReflectionQueryRuleId + " with a justification",
                "Architecture",
                Microsoft.CodeAnalysis.DiagnosticSeverity.Warning,
                true);
    }

    /// <summary>
    /// Resolves the <see cref="TypesProviderReflectionQueries"/> interfaces within a compilation and matches
    /// resolved members against the query catalog.
    /// </summary>
    [Localizable(false)]
    internal sealed class TypesProviderReflectionQueryMatcher
    {
        private readonly ImmutableDictionary<QualifiedTypeName, INamedTypeSymbol> _declaringTypes;

        private TypesProviderReflectionQueryMatcher(
            ImmutableDictionary<QualifiedTypeName, INamedTypeSymbol> declaringTypes)
        {
            _declaringTypes = declaringTypes;
        }

        /// <summary>True when at least one declaring interface resolves and the queries can be matched.</summary>
        public bool CanMatch => _declaringTypes.Count > 0;

        /// <summary>
        /// Resolves every declaring interface available to the compilation.
        /// </summary>
        public static TypesProviderReflectionQueryMatcher Create(Compilation compilation)
        {
            var declaringTypes = ImmutableDictionary.CreateBuilder<QualifiedTypeName, INamedTypeSymbol>();
            foreach (var declaringType in TypesProviderReflectionQueries.DeclaringTypes)
            {
                var interfaceSymbol = declaringType.Resolve(compilation);
                if (interfaceSymbol is not null)
                {
                    // Interfaces that do not resolve are left out, so their queries never match
                    // and are skipped without a report.
                    declaringTypes.Add(declaringType, interfaceSymbol);
                }
            }

            return new TypesProviderReflectionQueryMatcher(declaringTypes.ToImmutable());
        }

        /// <summary>True when the type implements any declaring interface.</summary>
        public bool ImplementsTypesProviderReflectionQueries(INamedTypeSymbol? type)
        {
            // A null type, such as a member with no containing type, implements nothing.
            foreach (var declaringType in _declaringTypes.Values)
            {
                if (Implements(type, declaringType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Finds the query whose name and kind the member has and whose declaring interface its type implements.
        /// </summary>
        public TypesProviderReflectionQuery? FindQuery(ISymbol member)
        {
            foreach (var query in TypesProviderReflectionQueries.All)
            {
                // Both the name and the implemented interface must match, so a same-named member
                // on an unrelated type is ignored.
                if (query.MatchesCall(member)
                    && _declaringTypes.TryGetValue(query.DeclaringType, out var declaringType)
                    && Implements(member.ContainingType, declaringType))
                {
                    return query;
                }
            }

            return null;
        }

        private static bool Implements(INamedTypeSymbol? type, INamedTypeSymbol declaringType)
        {
            if (type is null)
            {
                return false;
            }

            // The declaring interface itself counts, because calls made through the interface type
            // have it as their containing type.
            if (IsSameType(type, declaringType))
            {
                return true;
            }

            foreach (var interfaceType in type.AllInterfaces)
            {
                if (IsSameType(interfaceType, declaringType))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// OriginalDefinition makes constructed generic interfaces compare equal to their
        /// definitions.
        /// </summary>
        private static bool IsSameType(INamedTypeSymbol? left, INamedTypeSymbol? right)
        {
            return left is not null
                && right is not null
                && SymbolEqualityComparer.Default.Equals(left.OriginalDefinition, right.OriginalDefinition);
        }
    }

    /// <summary>
    /// Describes how a types provider reflection query is accessed.
    /// </summary>
    internal enum TypesProviderReflectionQueryKind
    {
        /// <summary>The query is a property read.</summary>
        Property,

        /// <summary>The query is a method invocation.</summary>
        Method,
    }

    /// <summary>
    /// Describes where a types provider reflection query binds the contract whose markup is required.
    /// </summary>
    internal enum TypesProviderReflectionQueryContractPosition
    {
        /// <summary>The query binds no contract and asks for everything.</summary>
        Unbound,

        /// <summary>The contract is the first type argument.</summary>
        FirstTypeArgument,

        /// <summary>The contract is the second type argument.</summary>
        SecondTypeArgument,

        /// <summary>The contract is the operand of a typeof argument.</summary>
        TypeOfArgument,
    }
}
