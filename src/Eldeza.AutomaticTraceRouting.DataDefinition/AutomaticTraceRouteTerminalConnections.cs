using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.AutomaticTraceRouting.DataDefinition;

/// <summary>
/// The two connections an automatic route joins: it starts at <see cref="StartConnection"/> and ends at
/// <see cref="EndConnection"/>.
/// </summary>
public sealed record AutomaticTraceRouteTerminalConnections(ConnectionForJointElement StartConnection,
    ConnectionForJointElement EndConnection);
