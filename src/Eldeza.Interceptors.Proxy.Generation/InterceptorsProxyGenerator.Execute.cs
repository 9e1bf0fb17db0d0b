using Eldeza.Interceptors.Proxy.Generation.Interceptors;
using Eldeza.Interceptors.Proxy.Generation.Utils;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Eldeza.Interceptors.Proxy.Generation;

/// <summary>Picks the interceptable classes and writes their proxies.</summary>
[Localizable(false)]
public partial class InterceptorsProxyGenerator
{
    private static readonly DiagnosticDescriptor ProxyNotGeneratedRule = new(
        "EIP0001",
        "Proxy not generated",
        "{0} for {1} is not generated: {2}",
        "Generation",
        DiagnosticSeverity.Warning,
        true);

    /// <summary>
    /// The class's first declaration (so a partial class counts once) when some interceptor
    /// intercepts the class; else null.
    /// </summary>
    private static ClassDeclarationSyntax? GetInterceptableClassOrNull(GeneratorSyntaxContext syntaxContext)
    {
        var classDeclaration = (ClassDeclarationSyntax)syntaxContext.Node;
        if (syntaxContext.SemanticModel.GetDeclaredSymbol(classDeclaration) is not INamedTypeSymbol classSymbol
            || classSymbol.IsAbstract
            || classSymbol.IsStatic
            || classSymbol.DeclaringSyntaxReferences[0].GetSyntax() != classDeclaration)
        {
            return null;
        }

        return PredefinedInterceptors.Interceptors.Any(interceptor => interceptor.CanIntercept(classSymbol))
            ? classDeclaration
            : null;
    }

    /// <summary>
    /// Writes each interceptor's proxy for each class it intercepts, but for a proxy the assembly
    /// already holds (a committed one stays, and is not written twice).
    /// </summary>
    private static void Execute(SourceProductionContext context, (HashSet<ClassDeclarationSyntax> Classes, Compilation Compilation) input)
    {
        var (classes, compilation) = input;
        foreach (var classDeclaration in classes)
        {
            var semanticModel = compilation.GetSemanticModel(classDeclaration.SyntaxTree);
            var classSymbol = (INamedTypeSymbol)semanticModel.GetDeclaredSymbol(classDeclaration)!;
            var classNamespace = classSymbol.ContainingNamespace.GetNamespaceOrAssemblyName();
            foreach (var interceptor in PredefinedInterceptors.Interceptors.Where(i => i.CanIntercept(classSymbol)))
            {
                var proxyName = interceptor.GetProxyName(classSymbol.Name);
                // Any arity: a committed proxy of a generic class is generic too.
                if (classSymbol.ContainingNamespace.GetTypeMembers(proxyName)
                    .Any(type => SymbolEqualityComparer.Default.Equals(type.ContainingAssembly, compilation.Assembly)))
                {
                    continue;
                }

                try
                {
                    context.AddSource($"{classNamespace}.{proxyName}.g.cs", GenerateSourceText(classDeclaration, semanticModel, interceptor));
                }
                catch (InvalidOperationException exception)
                {
                    // The emitters refuse a class whose public members they cannot all forward.
                    context.ReportDiagnostic(Diagnostic.Create(
                        ProxyNotGeneratedRule, classDeclaration.Identifier.GetLocation(), proxyName, classSymbol.Name, exception.Message));
                }
            }
        }
    }
}
