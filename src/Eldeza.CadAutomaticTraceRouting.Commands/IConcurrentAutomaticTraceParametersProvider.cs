using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.CadPlatform.Tasks;

namespace Eldeza.CadAutomaticTraceRouting.Commands;

/// <summary>
/// Reads the parameters of the route between the picked connections from the traces they lie on.
/// </summary>
internal interface IConcurrentAutomaticTraceParametersProvider
{
    /// <summary>
    /// Null when a trace's settings cannot be read or the user cancels the choice between
    /// mismatching settings.
    /// </summary>
    CadTask<AutomaticTraceParameters> TryGetParametersAsync(AutomaticTraceRouteTerminalConnections connections);
}
