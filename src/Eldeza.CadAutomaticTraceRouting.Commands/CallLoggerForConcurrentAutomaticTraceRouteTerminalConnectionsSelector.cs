/*
 * Decorates an IConcurrentAutomaticTraceRouteTerminalConnectionsSelector with call logging: each
 * TrySelectTerminalConnectionsAsync call logs both arguments at Debug level, forwards them
 * unchanged to the wrapped selector and returns its task. Exceptions thrown by the forwarding call
 * are logged at Error level and rethrown with a bare throw, which keeps the original stack trace.
 */
namespace Eldeza.CadAutomaticTraceRouting.Commands
{
		[System.Diagnostics.DebuggerStepThrough]
		[Eldeza.Interceptors.InterceptorProxyClass]
		internal sealed class CallLoggerForConcurrentAutomaticTraceRouteTerminalConnectionsSelector : Eldeza.CadAutomaticTraceRouting.Commands.IConcurrentAutomaticTraceRouteTerminalConnectionsSelector
		{
			internal CallLoggerForConcurrentAutomaticTraceRouteTerminalConnectionsSelector(Eldeza.CadAutomaticTraceRouting.Commands.IConcurrentAutomaticTraceRouteTerminalConnectionsSelector __value, Prisarix.Common.Logging.ILogger logger)
			{
				Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
				Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));


				_logger = logger;
				__item0 = __value;
			}




			public Eldeza.CadPlatform.Tasks.CadTask<Eldeza.AutomaticTraceRouting.DataDefinition.AutomaticTraceRouteTerminalConnections> TrySelectTerminalConnectionsAsync(Eldeza.CadCommands.CadCommandEnvironmentProvider provider, Eldeza.CadCommands.ProjectDocumentCommandParameters parameters)
			{
				const string methodName = "Eldeza.CadAutomaticTraceRouting.Commands.ConcurrentAutomaticTraceRouteTerminalConnectionsSelector.TrySelectTerminalConnectionsAsync";
				System.Text.StringBuilder s_arguments = new System.Text.StringBuilder();
				// Each argument is formatted through string interpolation, so the log shows
				// whatever its ToString returns; a null argument appears as an empty value.
				s_arguments.Append($"Eldeza.CadCommands.CadCommandEnvironmentProvider provider = {provider} ");
				s_arguments.Append($"Eldeza.CadCommands.ProjectDocumentCommandParameters parameters = {parameters} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, s_arguments.ToString());
				var watch = System.Diagnostics.Stopwatch.StartNew();
				try
				{
					// The selector's task is passed back unawaited, so an error that faults the
					// task after this call returns is not logged here.
					var result = __item0.TrySelectTerminalConnectionsAsync(provider, parameters);
					return result;
				}
				catch(System.Exception e)
				{
					_logger.Error("{MethodName} throws {@Exception}", methodName, e);
					throw;
				}
			}

			private readonly Eldeza.CadAutomaticTraceRouting.Commands.IConcurrentAutomaticTraceRouteTerminalConnectionsSelector __item0;
			private readonly Prisarix.Common.Logging.ILogger _logger;
		}
}
