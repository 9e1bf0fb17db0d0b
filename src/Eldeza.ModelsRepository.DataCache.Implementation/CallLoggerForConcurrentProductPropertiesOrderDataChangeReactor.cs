/*
 * Wraps an IConcurrentEventRouterSubscriber and logs its Subscribe call. It writes a Debug line
 * with the router argument, then either the elapsed milliseconds of the forwarded call, or a
 * Warning followed by a rethrow of the same exception.
 */
using System;
using System.Text;
using System.Diagnostics;
using global::Guard;
using global::Prisarix.Common.Logging;
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
	[global::System.Diagnostics.DebuggerStepThroughAttribute]
	[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
	internal sealed class CallLoggerForConcurrentProductPropertiesOrderDataChangeReactor: global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber
	{
		private readonly global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber __item0;
		private readonly global::Prisarix.Common.Logging.ILogger _logger;
		/// <summary>
		/// Null checks come first, so a null subscriber or logger fails here rather than on the
		/// first Subscribe call.
		/// </summary>
		internal CallLoggerForConcurrentProductPropertiesOrderDataChangeReactor(global::Eldeza.ModelsRepository.Events.IConcurrentEventRouterSubscriber __value, global::Prisarix.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		public void Subscribe(global::Eldeza.ModelsRepository.Events.IConcurrentEventRouter eventRouter)
		{
 			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductPropertiesOrderDataChangeReactor.Subscribe";
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.ModelsRepository.Events.IConcurrentEventRouter eventRouter = {eventRouter} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
			var stopwatch = Stopwatch.StartNew();
			try {
				// Only this inner call is timed; the logged name is
				// ConcurrentProductPropertiesOrderDataChangeReactor rather than this proxy class.
				__item0.Subscribe(eventRouter);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				return ;
			}
			catch(Exception @__exception) {
				_logger.Warning("{MethodName} throws {@Exception}", methodName, @__exception);
				throw;
			}
		}
	}
}
