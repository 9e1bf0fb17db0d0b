/*
 * Wraps an object that implements both input-point filter interfaces and logs every
 * ProcessInputPoint call. Before the call it writes the arguments at Debug level. On success it
 * writes the result and elapsed milliseconds at Debug level. On failure it writes the exception at
 * Warning level and rethrows it. The wrapped object is only reached through its
 * ICadInputPointFilter view.
 */
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.CadInterop;
using Prisarix.CadInterop.Reactors.InputPointFiltering;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForCadInputPointFilter :
		ICadInputPointFilter,
		IInputPointFilter
	{
		internal CallLoggerForCadInputPointFilter(
			object __value,
			ILogger logger)
		{
			ThrowIf.Argument.IsNull(__value, nameof(__value));
			ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;

			// Both casts throw InvalidCastException when the value lacks the interface, so
			// construction fails unless the object implements both.
			__item0 = (ICadInputPointFilter)__value;
			__item1 = (IInputPointFilter)__value;
		}

		public InputPointFilterResult ProcessInputPoint(
			Prisarix.CadInterop.CadEnvironment cadEnvironment,
			InputPointFilterParameters inputPointMonitorParameters)
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters.CadInputPointFilter.ProcessInputPoint";
			var builder = new System.Text.StringBuilder();

			// The environment is not formatted into the log; fixed text is written in its place.
			builder.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			builder.Append($"Prisarix.CadInterop.Reactors.InputPointFiltering.InputPointFilterParameters inputPointMonitorParameters = {inputPointMonitorParameters} ");

			_logger.Debug(
				"{MethodName} is called {Arguments}",
				methodName,
				builder.ToString());



			// The timer starts after the call entry is logged, so logging time is excluded; its
			// value is only read on the success path.
			var __watch__ = Stopwatch.StartNew();

			try
			{
				// Forwarded through the ICadInputPointFilter view of the wrapped object.
				var result = __item0.ProcessInputPoint(cadEnvironment, inputPointMonitorParameters);

				__watch__.Stop();
				_logger.Debug(
						"{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
						methodName,
						result,
						__watch__.ElapsedMilliseconds);

				return result;
			}
			catch (Exception ex)
			{
                _logger.Warning(
					"{MethodName} throws {@Exception}",
					methodName,
					ex);
				// A bare throw rethrows the filter's exception with its original stack trace.
				throw;
			}
		}

		private readonly ICadInputPointFilter __item0;
		private readonly IInputPointFilter __item1;
		private readonly ILogger _logger;
	}
}
