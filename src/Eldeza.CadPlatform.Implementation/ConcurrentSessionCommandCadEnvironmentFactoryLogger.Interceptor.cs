/*
 * Wraps an IConcurrentSessionCommandCadEnvironmentFactory so that each Create call is logged
 * before and after at Debug level, with the inner call timed by a Stopwatch. Any exception is
 * logged as a Warning and rethrown unchanged. Neither the CadEnvironment argument nor the returned
 * environment is formatted. Both are logged as a fixed description text instead.
 */
using Eldeza.CadPlatform;
using Prisarix.CadInterop;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadPlatform.Implementation {
	/// <inheritdoc />
	[DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
#pragma warning disable CA1712 // Do not prefix enum values with type name
	internal sealed class CallLoggerForConcurrentSessionCommandCadEnvironmentFactory : global::Eldeza.CadPlatform.IConcurrentSessionCommandCadEnvironmentFactory {
#pragma warning restore CA1712 // Do not prefix enum values with type name
		#region Constructors and fields
		/// <summary>
		/// Target that every Create call is forwarded to. It is set once in the constructor and
		/// never replaced.
		/// </summary>
		readonly global::Eldeza.CadPlatform.IConcurrentSessionCommandCadEnvironmentFactory __item0;

		readonly ILogger _logger;

		/// <summary>
		/// Initializes new instance of CallLoggerForConcurrentSessionCommandCadEnvironmentFactory type instance
		/// </summary>
		/// <param name="__value">Instance of object with implementaton of interface Eldeza.CadPlatform.IConcurrentSessionCommandCadEnvironmentFactory</param>
		/// <param name="logger">Logger for type 'Eldeza.CadPlatform.Implementation.ConcurrentSessionCommandCadEnvironmentFactory'</param>
		internal CallLoggerForConcurrentSessionCommandCadEnvironmentFactory(global::Eldeza.CadPlatform.IConcurrentSessionCommandCadEnvironmentFactory __value, ILogger logger) {
			// Both checks run before any field is assigned, so a null argument leaves no partly
			// built wrapper behind.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		#endregion

		/// <inheritdoc />
		public global::Eldeza.CadPlatform.SessionCommandCadEnvironment Create(global::Prisarix.CadInterop.CadEnvironment cadEnvironment) {
			string __methodName = "Eldeza.CadPlatform.Implementation.ConcurrentSessionCommandCadEnvironmentFactory.Create";
			StringBuilder __sb = new StringBuilder();
			// The argument is not interpolated, so its ToString is never called and its contents
			// never reach the log.
			__sb.Append("Prisarix.CadInterop.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				global::Eldeza.CadPlatform.SessionCommandCadEnvironment result = __item0.Create(cadEnvironment);
				stopwatch.Stop();
				// The returned object is also logged as fixed text. Only the elapsed time of the
				// inner Create call varies.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, "RefLike type without ToString() method", stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception __exception) {
				// Here the stopwatch is never stopped or logged, so a failed call records no
				// duration.
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				// A bare throw rethrows the same exception with its original stack trace.
				throw;
			}
		}
	}
}
