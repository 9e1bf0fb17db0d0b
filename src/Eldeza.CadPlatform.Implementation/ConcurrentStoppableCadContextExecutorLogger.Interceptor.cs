/*
 * Wraps one object that implements both IConcurrentCadContextExecutor and
 * IConcurrentStoppableCadContextExecutor, and logs every call made through either interface. Send,
 * SendIgnoringStop and Execute go through the first view of that object, and
 * WaitForCurrentAndStopPendingActions goes through the second. Each method follows the same
 * sequence: format the arguments, log a Debug "is called" line, start a Stopwatch, forward the
 * call, stop the stopwatch, then log a Debug "returns" line with the elapsed milliseconds. If the
 * call throws, the exception is logged as a Warning and rethrown.
 */
using System;
using Eldeza.CadPlatform;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Threading;
using System.Text;

namespace Eldeza.CadPlatform.Implementation {
	/// <inheritdoc />
	[DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
#pragma warning disable CA1712 // Do not prefix enum values with type name
	internal sealed class CallLoggerForConcurrentStoppableCadContextExecutor : global::Eldeza.CadPlatform.Implementation.IConcurrentStoppableCadContextExecutor, global::Eldeza.CadPlatform.IConcurrentCadContextExecutor {
#pragma warning restore CA1712 // Do not prefix enum values with type name
		#region Constructors and fields
		/// <summary>
		/// View of the wrapped object used for the three action-dispatching methods.
		/// </summary>
		readonly global::Eldeza.CadPlatform.IConcurrentCadContextExecutor __item0;

		/// <summary>
		/// The same wrapped object seen through the stoppable interface. It is used only by
		/// WaitForCurrentAndStopPendingActions.
		/// </summary>
		readonly global::Eldeza.CadPlatform.Implementation.IConcurrentStoppableCadContextExecutor __item1;

		readonly ILogger _logger;

		/// <summary>
		/// Initializes new instance of CallLoggerForConcurrentStoppableCadContextExecutor type instance
		/// </summary>
		/// <param name="__value">Instance of object with implementaton of interface Eldeza.CadPlatform.IConcurrentStoppableCadContextExecutor</param>
		/// <param name="logger">Logger for type 'Eldeza.CadPlatform.Implementation.ConcurrentStoppableCadContextExecutor'</param>
		internal CallLoggerForConcurrentStoppableCadContextExecutor(object __value, ILogger logger) {
			// The parameter is typed object, so the null check is the only validation before the
			// casts below.
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			// A direct cast throws InvalidCastException at construction if the object lacks either
			// interface. A bad object therefore fails here rather than on a later call.
			__item0 = (global::Eldeza.CadPlatform.IConcurrentCadContextExecutor) __value;
			__item1 = (global::Eldeza.CadPlatform.Implementation.IConcurrentStoppableCadContextExecutor) __value;
		}
		#endregion

		/// <inheritdoc />
		public void Send(global::Eldeza.CadPlatform.CadEnvironmentAction action) {
			string __methodName = "Eldeza.CadPlatform.Implementation.ConcurrentStoppableCadContextExecutor.Send";
			StringBuilder __sb = new StringBuilder();
			// Interpolation formats the action with its ToString. A null action appears as an
			// empty value and is still forwarded.
			__sb.Append($"Eldeza.CadPlatform.CadEnvironmentAction action = {action} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				__item0.Send(action);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __exception) {
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}

		/// <inheritdoc />
		public void SendIgnoringStop(global::Eldeza.CadPlatform.CadEnvironmentAction action) {
			string __methodName = "Eldeza.CadPlatform.Implementation.ConcurrentStoppableCadContextExecutor.SendIgnoringStop";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.CadPlatform.CadEnvironmentAction action = {action} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				// SendIgnoringStop is forwarded as its own call, not through Send, so the inner
				// object keeps its separate handling for it.
				__item0.SendIgnoringStop(action);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __exception) {
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}

		/// <inheritdoc />
		public void Execute(global::Eldeza.CadPlatform.CadEnvironmentAction action, CancellationToken cancellationToken) {
			string __methodName = "Eldeza.CadPlatform.Implementation.ConcurrentStoppableCadContextExecutor.Execute";
			StringBuilder __sb = new StringBuilder();
			__sb.Append($"Eldeza.CadPlatform.CadEnvironmentAction action = {action} ");
			// The token is only formatted for the log and is passed through unchanged. A
			// cancellation exception raised by the inner call reaches the catch below and is
			// logged as a Warning like any other exception.
			__sb.Append($"System.Threading.CancellationToken cancellationToken = {cancellationToken} ");
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				__item0.Execute(action, cancellationToken);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __exception) {
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}

		/// <inheritdoc />
		public void WaitForCurrentAndStopPendingActions() {
			string __methodName = "Eldeza.CadPlatform.Implementation.ConcurrentStoppableCadContextExecutor.WaitForCurrentAndStopPendingActions";
			StringBuilder __sb = new StringBuilder();
			// No arguments are appended, so the Arguments placeholder logs an empty string.
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				// This is the only call made through __item1.
				__item1.WaitForCurrentAndStopPendingActions();
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
			}
			catch (Exception __exception) {
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}
	}
}
