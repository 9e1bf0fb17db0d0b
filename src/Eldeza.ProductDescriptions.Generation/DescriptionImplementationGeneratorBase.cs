/*
 * Emits a Roslyn source implementation for each description declaration that the syntax receiver
 * gathers, as a sealed class in the declaration's namespace. Execute hands each declaration to
 * GenerateImplementation. That method maps every nameable member to a member generator through
 * TryConstructMemberGenerator. If any member fails, it reports diagnostics and emits nothing.
 * Otherwise it appends the header, constructor, properties, static constructor, equality methods,
 * NeedRebuild and CreateFromMembers to one StringBuilder, in an order that keeps the braces
 * balanced. Subclasses supply the strings that are spliced verbatim into the output, and factories
 * keyed by wrapper type name pick the generator for each member.
 */
using Eldeza.ProductDescriptions.Generation.MemberGenerators;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.Text;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Eldeza.ProductDescriptions.Generation
{
    [Localizable(false)]
    public abstract class DescriptionImplementationGeneratorBase : ISourceGenerator
    {
        /// <summary>
        /// These names are compared ordinally against simple symbol names, so the namespace of an
        /// attribute or interface is not checked.
        /// </summary>
        private const string PredefinedFamilyAttributeName = "PredefinedFamilyAttribute";
        private const string CustomFamilyAttributeName = "CustomFamilyFacadeAttribute";
        private const string DeclarationsNamespace = "Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations";
        private const string CollectionName = "IReadOnlyList";
        private const string FamilyFacadeInterface = "IFamilyFacadeBase";

        /// <summary>
        /// All three maps are keyed by each factory's SupportedWrapperTypeName. ToDictionary throws
        /// on duplicate keys, so a subclass factory that reuses the name of a built-in one fails at
        /// construction.
        /// </summary>
        private readonly IReadOnlyDictionary<string, IFamilyWrapperGeneratorFactory> _memberGeneratorFactories;
        private readonly IReadOnlyDictionary<string, IFamilyWrapperGeneratorFactory> _listOfMemberGeneratorFactories;
        private readonly IReadOnlyDictionary<string, IFamilyWrapperGeneratorFactory> _nullableMemberGeneratorFactories;

        /// <summary>
        /// These strings are pasted into generated C# as they are. ConstructorBaseDeclarations must
        /// not be empty, because further parameters are appended after it with a leading comma.
        /// </summary>
        protected abstract string TargetAttributeName { get; }
        protected abstract string TargetBaseInterfaceName { get; }
        protected abstract string ConstructorBaseDeclarations { get; }
        protected abstract string ConstructorBaseParameters { get; }
        protected abstract string BaseClassName { get; }
        protected abstract string DescriptionInfoClassName { get; }
        protected abstract string EqualityCheckingBaseImplementation { get; }

        protected DescriptionImplementationGeneratorBase(params IFamilyWrapperGeneratorFactory[] generatorFactories)
        {
            // The two built-in factories come first, followed by those the subclass passes in. The
            // concatenation is enumerated once by ToDictionary.
            var factories = new IFamilyWrapperGeneratorFactory[]
                {
                    new AbsenceWrapperGeneratorFactory(),
                    new PresenceWrapperGeneratorFactory()
                }
                .Concat(generatorFactories);

            // The keys of this map are also the wrapper names listed in the unsupported-member
            // diagnostic.
            _memberGeneratorFactories = factories.ToDictionary(factory => factory.SupportedWrapperTypeName);
            _listOfMemberGeneratorFactories = new IFamilyWrapperGeneratorFactory[]
                {
                    new ListOfPresenceWrapperGeneratorFactory(),
                }
                .ToDictionary(factory => factory.SupportedWrapperTypeName);

            // This map is consulted only for types with a nullable annotation, such as a
            // single-argument wrapper declared with a trailing question mark.
            _nullableMemberGeneratorFactories = new IFamilyWrapperGeneratorFactory[]
                 {
                     new OptionalPresenceWrapperGeneratorFactory()
                 }
                .ToDictionary(f => f.SupportedWrapperTypeName);
        }

        public void Initialize(GeneratorInitializationContext context)
        {
            // The receiver is told the declarations namespace and which attribute and base
            // interface mark a declaration, so it collects only matching types.
            context.RegisterForSyntaxNotifications(() => 
                new SyntaxReceiver(DeclarationsNamespace, TargetAttributeName, TargetBaseInterfaceName));
        }

        public void Execute(GeneratorExecutionContext context)
        {
            // With any other receiver, nothing is generated for this compilation.
            if (context.SyntaxContextReceiver is not SyntaxReceiver receiver)
            {
                return;
            }

            foreach (var (type, members) in receiver.AllDescriptions)
            {
                GenerateImplementation(context, type, members);
            }
        }

        private void GenerateImplementation(GeneratorExecutionContext context, ITypeSymbol typeSymbol, IReadOnlyList<ISymbol> members)
        {
            // The derived class name drops the first character of the declaration name, so
            // IFooDescription yields FooDescription.
            string className = typeSymbol.Name.Substring(1);
            // A committed implementation is the same type: it stays, and none is generated.
            if (!typeSymbol.ContainingNamespace.GetTypeMembers(className).IsEmpty)
            {
                return;
            }

            // Every member is checked before stopping, so each unsupported member gets its own
            // diagnostic in one build.
            var hasErrors = false;
            var memberGenerators = new List<IDescriptionMemberGenerator>();

            // Accessor methods such as get_X cannot be referenced by name, so this filter leaves
            // them out and they are never reported as unsupported members.
            foreach (var member in members.Where(m => m.CanBeReferencedByName))
            {
                // Only get-only properties whose type is a named type are accepted. Methods,
                // settable properties and array-typed properties fall to the diagnostic branch.
                if (member is IPropertySymbol { SetMethod: null } property &&
                    property.Type is INamedTypeSymbol namedTypeSymbol &&
                    TryConstructMemberGenerator(namedTypeSymbol, member.Name, out var generator))
                {
                    memberGenerators.Add(generator!);
                }
                else
                {
                    // The message lists only the single-value wrapper names, sorted. The location
                    // is the member's first location, or null if it has none.
                    context.ReportDiagnostic(Diagnostic.Create(
                        DiagnosticDescriptors.UnsupportedMemberTypeRule, 
                        member.Locations.FirstOrDefault(), 
                        string.Join(", ", _memberGeneratorFactories.Keys.OrderBy(x => x))));
                    hasErrors = true;
                }
            }

            if (hasErrors)
            {
                return;
            }

            // The order is required: the header leaves the namespace and class braces open, and
            // GenerateCreationMethodAndClosing closes them. The memberGenerators order sets both
            // the constructor parameter order and the member indexes used by CreateFromMembers.
            var source = new StringBuilder();
            GenerateHeader(source, typeSymbol, className);
            GenerateConstructor(source, memberGenerators, className);
            GenerateProperties(source, memberGenerators);
            GenerateStaticConstructor(source, typeSymbol, className, memberGenerators);
            GenerateEquatableEqualsMethod(source, className, memberGenerators);
            GenerateObjectEqualsMethod(source, className);
            GenerateDescriptionCheckerMethod(source, memberGenerators);
            GenerateCreationMethodAndClosing(source, className, memberGenerators);

            context.AddSource(className + ".g.cs", SourceText.From(source.ToString(), Encoding.UTF8));
        }

        private void GenerateHeader(StringBuilder source, ITypeSymbol typeSymbol, string className)
        {
            // Doubled braces emit literal braces. The class inherits BaseClassName and implements
            // the declaration interface itself. CS0659 is suppressed because Equals is overridden
            // without GetHashCode, and CS0618 silences obsolete-member warnings.
            source.Append($@"using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Eldeza.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;

#nullable enable
#pragma warning disable CS0618
#pragma warning disable CS0659

namespace {typeSymbol.ContainingNamespace}
{{
    [GeneratedDescriptionImplementation]
    public sealed class {className} : {BaseClassName}, {typeSymbol.Name}, IEquatable<{className}>, INeedRebuildProvider
    {{");
        }

        private void GenerateConstructor(StringBuilder source, IReadOnlyList<IDescriptionMemberGenerator> memberGenerators, string className)
        {
            // Generators without a constructor parameter still get a property, but contribute no
            // parameter and no handling statement.
            var constructorParameterGenerators = memberGenerators.Where(m => m.HasConstructorParameter).ToList();
            // Each parameter is prefixed with a comma. For example, base "RepositoryObjectId id"
            // plus one member becomes "(RepositoryObjectId id, X a)".
            var declaredParameters = string.Concat(constructorParameterGenerators.Select(m => ", " + m.GenerateConstructorParameter()));

            source.Append($@"
        public {className}({ConstructorBaseDeclarations}{declaredParameters}) : base({ConstructorBaseParameters})
        {{");
            foreach (var generator in constructorParameterGenerators)
            {
                source.Append($@"
            {generator.GenerateConstructorParameterHandlingStatement()}");
            }
            source.Append(@"
        }
");
        }

        private static void GenerateProperties(StringBuilder source, IReadOnlyList<IDescriptionMemberGenerator> memberGenerators)
        {
            foreach (var generator in memberGenerators)
            {
                source.Append($@"
        {generator.GeneratePropertyImplementation()}
");
            }
        }

        private void GenerateStaticConstructor(StringBuilder source, ITypeSymbol typeSymbol, string className, IReadOnlyList<IDescriptionMemberGenerator> memberGenerators)
        {
            // The static constructor registers the declaration type in GeneratedDescriptionsMap
            // along with its member infos and CreateFromMembers. This runs the first time the
            // generated class is touched. A trailing comma after each array element is valid C#.
            source.Append($@"
        static {className}()
        {{
            GeneratedDescriptionsMap<{DescriptionInfoClassName}>.AddDescription(
                typeof({typeSymbol.Name}),
                new {DescriptionInfoClassName}(
                    new DescriptionMember[]
                    {{");
            foreach (var generator in memberGenerators)
            {
                source.Append($@"
                        {generator.GenerateDescriptionMemberInfoInstantiation()},");
            }

            source.Append(@"
                    },
                    CreateFromMembers));
        }
");
        }

        /// <summary>
        /// The output is an if/else-if chain that compares the incoming member with a fresh
        /// instance of each generator's member info. It falls through to false when no branch
        /// returns, and with no generators only "return false" remains.
        /// </summary>
        private static void GenerateDescriptionCheckerMethod(StringBuilder source, List<IDescriptionMemberGenerator> memberGenerators)
        {
            source.Append($@"
        public bool NeedRebuild(DescriptionMember member, ReadOnlySet<(FamilyId Id, Type Type)> typedFamilies)
        {{
");
            for (var i = 0; i < memberGenerators.Count; i++)
            {
                var generator = memberGenerators[i];
                var comparisonKeyword = i == 0 ? "if" : "else if";
                source.Append($@"
            {comparisonKeyword} (member.Equals({generator.GenerateDescriptionMemberInfoInstantiation()}))
            {{
                {generator.GenerateNeedRebuildMethodBody()}
            }}
");
            }
            source.Append(@"
            return false;
        }");
        }

        private void GenerateEquatableEqualsMethod(StringBuilder source, string className, List<IDescriptionMemberGenerator> memberGenerators)
        {
            // Equality requires the exact same runtime type. The result then starts from the
            // subclass's base expression.
            source.Append($@"
        public bool Equals({className}? other)
        {{
            if (ReferenceEquals(null, other))
            {{
                return false;
            }}

            if (ReferenceEquals(this, other))
            {{
                return true;
            }}

            if (GetType() != other.GetType())
            {{
                return false;
            }}

            return {EqualityCheckingBaseImplementation}");
            // Generators that return an empty check are skipped. For example,
            // "Id.Equals(other.Id)" plus one check gives "Id.Equals(other.Id) && <check>".
            foreach (var memberEqualityChecking in memberGenerators.Select(m => m.GeneratePropertyEqualityChecking()))
            {
                if (!string.IsNullOrEmpty(memberEqualityChecking))
                {
                    source.Append($@" &&
                   {memberEqualityChecking}");
                }
            }
            source.Append(@";
        }
");
        }

        private static void GenerateObjectEqualsMethod(StringBuilder source, string className)
        {
            // The "as" cast turns any object of another type into null, which the typed Equals
            // answers with false.
            source.Append($@"
        public override bool Equals(object? obj)
        {{
            return Equals(obj as {className});
        }}
");
        }

        private void GenerateCreationMethodAndClosing(StringBuilder source, string className, IReadOnlyList<IDescriptionMemberGenerator> memberGenerators)
        {
            // The members list is indexed only over generators that have constructor parameters,
            // counting from 0 in the constructor's parameter order. Callers must therefore pass
            // the values in that order, not in the order of the DescriptionMember array.
            source.Append($@"
        private static {TargetBaseInterfaceName} CreateFromMembers({ConstructorBaseDeclarations}, IReadOnlyList<object> members)
        {{
            return new {className}(
                {ConstructorBaseParameters}");
            var i = 0;
            foreach (var generator in memberGenerators.Where(m => m.HasConstructorParameter))
            {
                var member = $"members[{i++}]";
                source.Append($@"
                , {generator.GenerateConstructorParameterPassing(member)}");
            }

            // This closes the method, the class and the namespace that GenerateHeader opened.
            source.Append(@"
            );
        }
    }
}");
        }

        private bool TryConstructMemberGenerator(
            INamedTypeSymbol typeSymbol,
            string memberName,
            out IDescriptionMemberGenerator? memberGenerator)
        {
            // A type counts as a family type when any attribute's simple class name equals one of
            // the two family attribute names.
            var accented = typeSymbol.GetAttributes().Any(a =>
            {
                var attributeClassName = a.AttributeClass?.Name;
                return attributeClassName != null && (attributeClassName.Equals(PredefinedFamilyAttributeName, StringComparison.Ordinal) || attributeClassName.Equals(CustomFamilyAttributeName, StringComparison.Ordinal));
            });

            // The nullable family case must be tested before the plain family case, or an
            // annotated family type would get FullFamilyMemberGenerator.
            if (accented && typeSymbol.NullableAnnotation == NullableAnnotation.Annotated)
            {
                memberGenerator = new OptionalMemberGenerator(typeSymbol, memberName);
                return true;
            }

            if (accented)
            {
                memberGenerator = new FullFamilyMemberGenerator(typeSymbol, memberName);
                return true;
            }

            // IReadOnlyList is matched by simple name only. It must have exactly one type
            // argument, and that argument must be a named type, which excludes arrays.
            if (typeSymbol.Name.Equals(CollectionName, StringComparison.Ordinal))
            {
                if (typeSymbol.Arity != 1 || typeSymbol.TypeArguments[0] is not INamedTypeSymbol namedTypeSymbol)
                {
                    memberGenerator = null;
                    return false;
                }

                // A list element that implements an interface named IFamilyFacadeBase is stored as
                // a whole family rather than through a wrapper.
                if (namedTypeSymbol.AllInterfaces.Any(i => i.Name.Equals(FamilyFacadeInterface, StringComparison.Ordinal)))
                {
                    memberGenerator = new ListOfFullContentMemberGenerator(namedTypeSymbol, memberName);
                    return true;
                }

                // Otherwise the element must be a one-argument wrapper whose name is a key in the
                // list map. For example, with IReadOnlyList<W<T>>, W's name picks the factory and
                // T is passed to it.
                if (namedTypeSymbol.Arity != 1 || namedTypeSymbol.TypeArguments[0] is not INamedTypeSymbol itemTypeSymbol)
                {
                    memberGenerator = null;
                    return false;
                }

                if (!_listOfMemberGeneratorFactories.TryGetValue(namedTypeSymbol.Name, out var generatorFactory))
                {
                    memberGenerator = null;
                    return false;
                }

                memberGenerator = generatorFactory.Create(itemTypeSymbol, memberName);
                return true;
            }

            // A non-list type must be a one-argument generic declared in the declarations
            // namespace. Name excludes the arity suffix, so it matches the factory keys directly.
            if (typeSymbol.Arity != 1 || typeSymbol.TypeArguments[0] is not INamedTypeSymbol valueTypeSymbol)
            {
                memberGenerator = null;
                return false;
            }

            var namespaceName = typeSymbol.ContainingNamespace.ToDisplayString();
            if (!namespaceName.Equals(DeclarationsNamespace, StringComparison.Ordinal))
            {
                memberGenerator = null;
                return false;
            }

            if (typeSymbol.NullableAnnotation == NullableAnnotation.Annotated)
            {
                if (!_nullableMemberGeneratorFactories.TryGetValue(typeSymbol.Name, out var generatorFactory))
                {
                    memberGenerator = null;
                    return false;
                }

                memberGenerator = generatorFactory.Create(valueTypeSymbol, memberName);
                return true;
            }

            if (!_memberGeneratorFactories.TryGetValue(typeSymbol.Name, out var factory))
            {
                memberGenerator = null;
                return false;
            }

            memberGenerator = factory.Create(valueTypeSymbol, memberName);
            return true;
        }
    }
}
