/*
 * Logs each call on a filter configurator around forwarding it to the wrapped instance. Entry is
 * logged at Debug level. A normal return is logged at Debug level with elapsed milliseconds. An
 * exception is logged at Warning level and then rethrown. All three operations follow the same
 * pattern, and none takes arguments, so the logged argument text is always empty. The wrapper
 * keeps no state of its own, so enable, disable and query results come entirely from the wrapped
 * configurator.
 */
using System.Diagnostics;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentInputPointFilterConfigurator :
		IConcurrentInputPointFilterConfigurator
	{
		internal CallLoggerForConcurrentInputPointFilterConfigurator(
			IConcurrentInputPointFilterConfigurator __value,
			ILogger logger)
		{
			ThrowIf.Argument.IsNull(__value, nameof(__value));
			ThrowIf.Argument.IsNull(logger, nameof(logger));

			_logger = logger;

			__item0 = __value;
		}

		public void EnableFilter()
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters.ConcurrentInputPointFilterConfigurator.EnableFilter";
			// Left empty because the method has no parameters; the entry log still fills the
			// Arguments placeholder with an empty string.
			var builder = new System.Text.StringBuilder();

			_logger.Debug(
				"{MethodName} is called {Arguments}",
				methodName,
				builder.ToString());



			var __watch__ = Stopwatch.StartNew();

			try
			{
				__item0.EnableFilter();

				// Stopped only on success; when the call throws, the Warning entry carries no
				// elapsed time.
				__watch__.Stop();
				_logger.Debug(
						"{MethodName} returns for {ElapsedTime} ms",
						methodName,
						__watch__.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
                _logger.Warning(
					"{MethodName} throws {@Exception}",
					methodName,
					ex);
				throw;
			}
		}

		public void DisableFilter()
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters.ConcurrentInputPointFilterConfigurator.DisableFilter";
			var builder = new System.Text.StringBuilder();

			_logger.Debug(
				"{MethodName} is called {Arguments}",
				methodName,
				builder.ToString());



			var __watch__ = Stopwatch.StartNew();

			try
			{
				__item0.DisableFilter();

				__watch__.Stop();
				_logger.Debug(
						"{MethodName} returns for {ElapsedTime} ms",
						methodName,
						__watch__.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
                _logger.Warning(
					"{MethodName} throws {@Exception}",
					methodName,
					ex);
				throw;
			}
		}

		public bool Enabled()
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters.ConcurrentInputPointFilterConfigurator.Enabled";
			var builder = new System.Text.StringBuilder();

			_logger.Debug(
				"{MethodName} is called {Arguments}",
				methodName,
				builder.ToString());



			var __watch__ = Stopwatch.StartNew();

			try
			{
				// The flag is logged as ReturnValue and passed back unchanged.
				bool result = __item0.Enabled();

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
				// A bare throw keeps the stack trace of the configurator's exception.
				throw;
			}
		}

		private readonly IConcurrentInputPointFilterConfigurator __item0;
		private readonly ILogger _logger;
	}
}
