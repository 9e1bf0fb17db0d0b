using Eldeza.Interceptors.Proxy.Generation.Utils;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters.Default;

/// <summary>
/// Writes the interceptor's using directives and the namespaces of the interfaces the class
/// implements and of its type parameters' constraint types, each once and in order.
/// </summary>
[Localizable(false)]
internal sealed class DefaultUsingDirectivesEmitter : IUsingDirectivesEmitter
{
    /// <inheritdoc />
    public void EmitUsingDirectives(StringBuilder source, ClassDeclarationSyntax interceptableClass, SemanticModel semanticModel, ImmutableArray<string> usingDirectives)
    {
        var classSymbol = (INamedTypeSymbol)semanticModel.GetDeclaredSymbol(interceptableClass)!;
        // The constraint clauses are copied from the class's syntax, so their types' namespaces are imported too.
        var namespaces = classSymbol.AllInterfaces.Cast<ISymbol>()
            .Concat(classSymbol.TypeParameters.SelectMany(typeParameter => typeParameter.ConstraintTypes))
            .GetUsingDirectives(classSymbol);
        namespaces.UnionWith(usingDirectives);
        foreach (var @namespace in namespaces)
        {
            source.AppendLine($"using {@namespace};");
        }
    }
}
