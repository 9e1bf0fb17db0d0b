/*
 * Wraps one parametric graphic state setter that is also async-disposable and forwards both of its
 * calls to it. Each call is logged at Debug with its arguments and elapsed milliseconds, or at
 * Warning when it throws, in which case the exception is rethrown.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentParametricGraphicStateSetter : IAsyncDisposable, IConcurrentParametricGraphicStateSetter
	{
		private readonly IAsyncDisposable _asyncDisposable;
		private readonly IConcurrentParametricGraphicStateSetter _stateSetter;
		private readonly ILogger _logger;

		internal CallLoggerForConcurrentParametricGraphicStateSetter(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			// Both casts apply to the same object, which must implement both interfaces or the
			// failing cast throws InvalidCastException.
			_asyncDisposable = (IAsyncDisposable)__value;
			_stateSetter = (IConcurrentParametricGraphicStateSetter)__value;
		}

		public async ValueTask DisposeAsync()
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling.ConcurrentParametricGraphicStateSetter.DisposeAsync";
			_logger.Debug("{MethodName} is called {Arguments}", methodName, string.Empty);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// ConfigureAwait(false) lets the rest of the method, including the return log,
				// continue off the caller's synchronization context. The elapsed time covers the
				// whole awaited dispose.
				await _asyncDisposable.DisposeAsync().ConfigureAwait(false);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		public void ScheduleParametricGraphicStateUpdate(ProductInstanceId productInstanceId, byte[] data, IReadOnlyDictionary<string, string> variables)
		{
			const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ParametricModeling.ConcurrentParametricGraphicStateSetter.ScheduleParametricGraphicStateUpdate";
			var arguments = new StringBuilder()
				.Append($"Eldeza.ModelsRepository.DataProvider.ProductInstanceId productInstanceId = {productInstanceId} ")
				.Append($"byte[] data = {data} ")
				.Append($"System.Collections.Generic.IReadOnlyDictionary<string, string> variables = {variables} ")
				.ToString();
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// The logged time covers only this call returning.
				_stateSetter.ScheduleParametricGraphicStateUpdate(productInstanceId, data, variables);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}
}
