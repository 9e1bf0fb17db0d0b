using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.AutomaticTraceRouting.DataDefinition;

/// <summary>
/// A route found between two terminal connections: its elements in order from the start connection.
/// </summary>
public sealed class AutomaticTraceRoute
{
    public AutomaticTraceRoute(ConstantList<AutomaticTraceElement> elements, AutomaticTraceRouteTerminalConnections terminalConnections)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(elements.IsValid);
        Guard.ThrowIf.Argument.IsNull(terminalConnections);

        Elements = elements;
        TerminalConnections = terminalConnections;
    }

    public ConstantList<AutomaticTraceElement> Elements { get; }

    public AutomaticTraceRouteTerminalConnections TerminalConnections { get; }
}
