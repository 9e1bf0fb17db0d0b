using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Interceptors;

/// <summary>An interceptor whose proxy the generator writes for the classes it intercepts.</summary>
internal interface IInterceptor
{
    /// <summary>Whether the class gets this interceptor's proxy.</summary>
    bool CanIntercept(INamedTypeSymbol classSymbol);

    /// <summary>The proxy's name for the class name.</summary>
    string GetProxyName(string interceptableClassName);

    /// <summary>Writes the proxy class.</summary>
    void EmitClass(StringBuilder source, ClassDeclarationSyntax interceptableClass, SemanticModel semanticModel);
}
