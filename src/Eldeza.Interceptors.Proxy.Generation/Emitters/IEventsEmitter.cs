using Microsoft.CodeAnalysis;
using System.Text;

namespace Eldeza.Interceptors.Proxy.Generation.Emitters;

/// <summary>Writes the proxy's events.</summary>
internal interface IEventsEmitter
{
    /// <summary>Writes one event for each intercepted interface event.</summary>
    void EmitEvents(StringBuilder source, INamedTypeSymbol classSymbol, IProxyBodyEmitter bodyEmitter);
}
