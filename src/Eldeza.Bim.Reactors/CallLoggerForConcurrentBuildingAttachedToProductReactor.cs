/*
 * Logging proxy: it holds another repository description router subscriber and forwards Subscribe
 * and Priority to it. It writes a debug entry with the arguments before each call, one with the
 * elapsed milliseconds after it, and a warning when the call throws. Results and exceptions pass
 * through unchanged, so callers see the wrapped subscriber's behaviour.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using Eldeza.DescriptionRouters;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.Interceptors;
using Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Bim.Reactors
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentBuildingAttachedToProductReactor : IConcurrentRepositoryDescriptionRouterSubscriber
	{
		private readonly IConcurrentRepositoryDescriptionRouterSubscriber __item0;
		private readonly ILogger _logger;
		internal CallLoggerForConcurrentBuildingAttachedToProductReactor(IConcurrentRepositoryDescriptionRouterSubscriber __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}

		public void Subscribe(IRepositoryDescriptionRouterWithNoneData router)
		{
			// The logged name is the wrapped class's member, not this proxy's.
			var methodName = "Eldeza.Bim.Reactors.ConcurrentBuildingAttachedToProductReactor.Subscribe";
			var stringBuilder = new StringBuilder();
			stringBuilder.Append($"Eldeza.DescriptionRouters.DescriptionRouters.IRepositoryDescriptionRouterWithNoneData router = {router} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
			// Started after the entry is written, so the time covers only the wrapped call.
			var stopwatch = Stopwatch.StartNew();
			try
			{
				__item0.Subscribe(router);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (System.Exception exception)
			{
				// No elapsed time is logged on failure; the bare throw rethrows the same exception
				// with its original stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
		public SubscriberPriority Priority
		{
			get
			{
				var methodName = "Eldeza.Bim.Reactors.ConcurrentBuildingAttachedToProductReactor.get_Priority";
				var stringBuilder = new StringBuilder();
				// Priority takes no arguments, so the builder stays empty and Arguments logs as an
				// empty string.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
				var stopwatch = Stopwatch.StartNew();
				try
				{
					var returnValue = __item0.Priority;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
					return returnValue;
				}
				catch (System.Exception exception)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
					throw;
				}
			}
		}
	}
}
