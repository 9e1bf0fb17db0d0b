using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Collections.Immutable;
using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters;

/// <summary>Writes the using directives of a proxy file.</summary>
internal interface IUsingDirectivesEmitter
{
    /// <summary>Writes the interceptor's using directives and those the intercepted class's types need.</summary>
    void EmitUsingDirectives(StringBuilder source, ClassDeclarationSyntax interceptableClass, SemanticModel semanticModel, ImmutableArray<string> usingDirectives);
}
