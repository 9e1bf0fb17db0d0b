/*
 * Wraps an IProjectedRelatedDocumentLockingCommandsSuppressor and logs both of its members. For
 * the asynchronous TrySuppressCommandsAsync, the start is logged immediately. The end is logged
 * later by a continuation that reports cancellation, fault or success, with the time measured from
 * the call to completion. The original task is returned to the caller, not the continuation.
 * IsEachCommandSuppressed is logged synchronously with its result and duration, and exceptions are
 * logged as a Warning and rethrown.
 */
using System;
using Eldeza.Project;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Text;

namespace Eldeza.CadPlatform.Implementation {
	/// <inheritdoc />
	[DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
#pragma warning disable CA1712 // Do not prefix enum values with type name
	internal sealed class CallLoggerForProjectRelatedLockingCommandsSuppressor : global::Eldeza.Project.IProjectRelatedDocumentLockingCommandsSuppressor {
#pragma warning restore CA1712 // Do not prefix enum values with type name
		#region Constructors and fields
		readonly global::Eldeza.Project.IProjectRelatedDocumentLockingCommandsSuppressor __item0;

		readonly ILogger _logger;

		/// <summary>
		/// Initializes new instance of CallLoggerForProjectRelatedLockingCommandsSuppressor type instance
		/// </summary>
		/// <param name="__value">Instance of object with implementaton of interface Eldeza.CadPlatform.Implementation.ProjectRelatedLockingCommandsSuppressor</param>
		/// <param name="logger">Logger for type 'Eldeza.CadPlatform.Implementation.ProjectRelatedLockingCommandsSuppressor'</param>
		internal CallLoggerForProjectRelatedLockingCommandsSuppressor(Eldeza.Project.IProjectRelatedDocumentLockingCommandsSuppressor __value, ILogger logger) {
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		#endregion

		/// <inheritdoc />
		public Task TrySuppressCommandsAsync() {
			// Local function that captures _logger. It receives the stopwatch started before the
			// inner call, so the logged time covers the whole asynchronous run.
			void SubscribeOnEndOfTask(global::System.Threading.Tasks.Task task, string methodName, Stopwatch stopwatch) {
				// The continuation is not returned or awaited, so the caller waits only on the
				// original task. ExecuteSynchronously runs the logging on the thread that
				// completes that task.
				task.ContinueWith(completedTask => { 
					stopwatch.Stop();
					// A task cannot be both canceled and faulted, so checking cancellation first
					// loses nothing. A canceled task is logged at Debug, not Warning.
					if(completedTask.IsCanceled) {
						_logger.Debug("{MethodName} was canceled after {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
						return;
					}
					if(completedTask.IsFaulted) {
						// completedTask.Exception is an AggregateException that wraps whatever the
						// inner task threw.
						_logger.Warning("{MethodName} throws {@Exception}", methodName, completedTask.Exception);
						return;
					}
					_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
				}, TaskContinuationOptions.ExecuteSynchronously);
			}
			string __methodName = "Eldeza.CadPlatform.Implementation.ProjectRelatedLockingCommandsSuppressor.TrySuppressCommandsAsync";
			StringBuilder __sb = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				Task returnValue = __item0.TrySuppressCommandsAsync();
				// A null task is still returned as is. No continuation can be attached to it, so
				// only the Error line below records the call.
				if(returnValue != null) {
					SubscribeOnEndOfTask(returnValue, __methodName, stopwatch);
				}
				else {
					_logger.Error("{MethodName} isn't actually async, did you set AsyncStateMachineAttribute manually?", __methodName);
				}
				return returnValue;
			}
			catch (Exception __exception) {
				// An exception thrown before any task is returned is logged as an Error, unlike
				// the Warning used for a faulted task and for IsEachCommandSuppressed.
				_logger.Error("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}

		/// <inheritdoc />
		public Boolean IsEachCommandSuppressed() {
			string __methodName = "Eldeza.CadPlatform.Implementation.ProjectRelatedLockingCommandsSuppressor.IsEachCommandSuppressed";
			StringBuilder __sb = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
			Stopwatch stopwatch = Stopwatch.StartNew();
			try {
				// A plain synchronous call, timed and logged like the provider methods, with the
				// Boolean result included in the log.
				Boolean result = __item0.IsEachCommandSuppressed();
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception __exception) {
				_logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
				throw;
			}
		}
	}
}
