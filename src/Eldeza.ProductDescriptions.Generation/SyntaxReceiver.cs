/*
 * Collects, as Roslyn visits each syntax node, every interface declaration that carries the
 * configured attribute and inherits the configured base interface, both matched by name and
 * namespace. For each match it records the interface symbol in AllDescriptions, together with its
 * own members and those of every inherited interface except the base one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Eldeza.ProductDescriptions.Generation
{
    public sealed class SyntaxReceiver : ISyntaxContextReceiver
    {
        private readonly string _targetNamespace;
        private readonly string _attributeClassName;
        private readonly string _baseTypeName;
        private readonly List<DeclaredDescription> _allDescriptions = new List<DeclaredDescription>();

        public SyntaxReceiver(string targetNamespace, string attributeClassName, string baseTypeName)
        {
            _targetNamespace = targetNamespace;
            _attributeClassName = attributeClassName;
            _baseTypeName = baseTypeName;
        }

        public IReadOnlyList<DeclaredDescription> AllDescriptions => _allDescriptions;

        public void OnVisitSyntaxNode(GeneratorSyntaxContext context)
        {
            // Only interfaces with at least one attribute list go further; this syntax check runs
            // before the semantic model is queried.
            if (!(context.Node is InterfaceDeclarationSyntax interfaceDeclarationSyntax) ||
                interfaceDeclarationSyntax.AttributeLists.Count <= 0)
            {
                return;
            }

            var symbol = (ITypeSymbol)context.SemanticModel.GetDeclaredSymbol(interfaceDeclarationSyntax);

            if (symbol == null)
            {
                return;
            }

            // Both tests must pass. An attribute class must match IsTargetAttribute, and an
            // interface among AllInterfaces, which includes indirectly inherited ones, must match
            // IsTargetBaseType.
            if (!symbol.GetAttributes().Any(a => IsTargetAttribute(a.AttributeClass)) ||
                !symbol.AllInterfaces.Any(IsTargetBaseType))
            {
                return;
            }

            // The base interface is excluded by name alone, so any inherited interface with that
            // name is left out whatever its namespace.
            var declaredFamilyMembers = symbol.AllInterfaces
                .Where(symbol => !symbol.Name.Equals(_baseTypeName, StringComparison.Ordinal));

            var members = symbol.GetMembers()
                .Concat(declaredFamilyMembers.SelectMany(i => i.GetMembers()))
                .ToList();

            _allDescriptions.Add(new DeclaredDescription(symbol, members));
        }

        private bool IsTargetAttribute(INamedTypeSymbol attribute)
        {
            if (attribute == null)
            {
                return false;
            }

            // The name is the attribute class's own name, including any "Attribute" suffix, and
            // the namespace is compared as its full dotted display string.
            return attribute.Name.Equals(_attributeClassName, StringComparison.Ordinal) &&
                   attribute.ContainingNamespace.ToDisplayString()
                            .Equals(_targetNamespace, StringComparison.Ordinal);
        }

        private bool IsTargetBaseType(INamedTypeSymbol baseType)
        {
            if (baseType == null)
            {
                return false;
            }

            return baseType.Name.Equals(_baseTypeName, StringComparison.Ordinal) &&
                   baseType.ContainingNamespace.ToDisplayString()
                           .Equals(_targetNamespace, StringComparison.Ordinal);
        }
    }
}
