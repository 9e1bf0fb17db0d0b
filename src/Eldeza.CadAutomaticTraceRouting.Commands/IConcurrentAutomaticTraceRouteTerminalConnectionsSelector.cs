using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.CadCommands;
using Eldeza.CadPlatform.Tasks;

namespace Eldeza.CadAutomaticTraceRouting.Commands
{
	/// <summary>
	/// Asks the user for the two connection points an automatic route joins. Written from
	/// <see cref="ConcurrentAutomaticTraceRouteTerminalConnectionsSelector"/>; no file of the first commit holds it.
	/// </summary>
	internal interface IConcurrentAutomaticTraceRouteTerminalConnectionsSelector
	{
		/// <summary>
		/// The start and end connections picked; null when the user cancels either pick.
		/// </summary>
		CadTask<AutomaticTraceRouteTerminalConnections> TrySelectTerminalConnectionsAsync(
			CadCommandEnvironmentProvider provider,
			ProjectDocumentCommandParameters parameters);
	}
}
