/*
 * Wraps an IConcurrentAutomaticTraceParametersProvider so that each TryGetParametersAsync call is
 * logged at Debug level with its argument and then passed on unchanged. Any exception thrown by
 * the call is logged at Error level and rethrown unchanged. The wrapped provider's CadTask is
 * returned as is, without being awaited.
 */
namespace Eldeza.CadAutomaticTraceRouting.Commands
{
		[System.Diagnostics.DebuggerStepThrough]
		[Eldeza.Interceptors.InterceptorProxyClass]
		internal sealed class CallLoggerForConcurrentAutomaticTraceParametersProvider : Eldeza.CadAutomaticTraceRouting.Commands.IConcurrentAutomaticTraceParametersProvider
		{
			internal CallLoggerForConcurrentAutomaticTraceParametersProvider(Eldeza.CadAutomaticTraceRouting.Commands.IConcurrentAutomaticTraceParametersProvider __value, Prisarix.Common.Logging.ILogger logger)
			{
				Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
				Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));


				_logger = logger;
				__item0 = __value;
			}




			/// <summary>
			/// The task is returned without being awaited, so the catch block only sees exceptions
			/// thrown while the call is being made, not failures that surface later when the task
			/// is awaited.
			/// </summary>
			public Eldeza.CadPlatform.Tasks.CadTask<Eldeza.CadAutomaticTraceRouting.Commands.AutomaticTraceParameters> TryGetParametersAsync(Eldeza.AutomaticTraceRouting.DataDefinition.AutomaticTraceRouteTerminalConnections connections)
			{
				const string methodName = "Eldeza.CadAutomaticTraceRouting.Commands.ConcurrentAutomaticTraceParametersProvider.TryGetParametersAsync";
				System.Text.StringBuilder s_arguments = new System.Text.StringBuilder();
				s_arguments.Append($"Eldeza.AutomaticTraceRouting.DataDefinition.AutomaticTraceRouteTerminalConnections connections = {connections} ");
				_logger.Debug("{MethodName} is called {Arguments}", methodName, s_arguments.ToString());
				var watch = System.Diagnostics.Stopwatch.StartNew();
				try
				{
					var result = __item0.TryGetParametersAsync(connections);
					return result;
				}
				catch(System.Exception e)
				{
					_logger.Error("{MethodName} throws {@Exception}", methodName, e);
					throw;
				}
			}

			private readonly Eldeza.CadAutomaticTraceRouting.Commands.IConcurrentAutomaticTraceParametersProvider __item0;
			private readonly Prisarix.Common.Logging.ILogger _logger;
		}
}
