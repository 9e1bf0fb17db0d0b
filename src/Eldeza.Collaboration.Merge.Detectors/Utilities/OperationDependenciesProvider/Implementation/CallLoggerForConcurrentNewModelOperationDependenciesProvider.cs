/*
 * Puts a logging layer around a concurrent-specific operation dependencies provider and passes
 * every call straight through to it. Each member logs a Debug line with the method name and the
 * operation's text, then times the forwarded call with a Stopwatch. On success it logs the result
 * and elapsed milliseconds and returns that result untouched. On failure it logs a Warning with
 * the exception and rethrows it. The wrapped provider and the logger are set once in the
 * constructor and are the only state the members share.
 */
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.VCS;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.CodeConventions.Attributes;
using JetBrains.Annotations;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation
{
	/// <summary>
	/// DebuggerStepThrough stops the debugger from halting inside these pass-through members while
	/// stepping.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	sealed class CallLoggerForConcurrentNewModelOperationDependenciesProvider : IConcurrentSpecificOperationDependenciesProvider
	{
		/// <summary>
		/// Target of all forwarded calls; assigned only in the constructor and never null once
		/// construction succeeds.
		/// </summary>
		private readonly IConcurrentSpecificOperationDependenciesProvider __item0;
		[NotNull]
		private readonly ILogger _logger;
		/// <summary>
		/// Both null checks run before any assignment, so construction either fails with an
		/// argument exception or yields a wrapper with both fields set.
		/// </summary>
		internal CallLoggerForConcurrentNewModelOperationDependenciesProvider([NotNull] IConcurrentSpecificOperationDependenciesProvider __value, [NotNull] ILogger logger)
		{
			ThrowIf.Argument.IsNull(__value, nameof(__value));
			ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		/// <summary>
		/// The sequence handed back is the wrapped provider's own object, returned without copying
		/// or enumerating it.
		/// </summary>
		[NotNull]
		public IEnumerable<RepositoryObjectId> ProvideUsedObjects([NotNull] Operation operation)
		{
			// The logged method name refers to ConcurrentNewModelOperationDependenciesProvider,
			// not to this wrapper type.
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentNewModelOperationDependenciesProvider.ProvideUsedObjects";
			var argumentsBuilder = new StringBuilder();
			// The operation is rendered through its ToString; a null operation interpolates as
			// empty text and is still forwarded as null.
			argumentsBuilder.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
			// Starting the stopwatch after the entry log keeps logging cost out of the measured
			// time.
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// For a deferred sequence, only its construction happens inside the timed region.
				// Evaluation triggered later by the caller is outside both the timing and the
				// logging.
				var __result = __item0.ProvideUsedObjects(operation);
				stopwatch.Stop();
				// Because this Debug call is inside the try, a failure while writing the result is
				// caught, logged as a Warning and rethrown like a provider failure.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __item1)
			{
				// No elapsed time is logged when the call fails, and the stopwatch is simply
				// abandoned.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __item1);
				// A bare throw keeps the original exception and stack trace, so the wrapper is
				// invisible to callers' error handling.
				throw;
			}
		}
		/// <summary>
		/// ProvideModifiedObjects is wrapped the same way: entry log, timed forward, exit log or
		/// Warning and rethrow.
		/// </summary>
		[NotNull]
		public IEnumerable<RepositoryObjectId> ProvideModifiedObjects([NotNull] Operation operation)
		{
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentNewModelOperationDependenciesProvider.ProvideModifiedObjects";
			var argumentsBuilder = new StringBuilder();
			argumentsBuilder.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = __item0.ProvideModifiedObjects(operation);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __item1)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __item1);
				throw;
			}
		}
		/// <summary>
		/// ProvideUsedModels follows the same pattern and returns the wrapped provider's ModelId
		/// sequence as is.
		/// </summary>
		[NotNull]
		public IEnumerable<ModelId> ProvideUsedModels([NotNull] Operation operation)
		{
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentNewModelOperationDependenciesProvider.ProvideUsedModels";
			var argumentsBuilder = new StringBuilder();
			argumentsBuilder.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = __item0.ProvideUsedModels(operation);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __item1)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __item1);
				throw;
			}
		}
		/// <summary>
		/// ProvideModifiedModels is forwarded with the same logging and exception handling.
		/// </summary>
		[NotNull]
		public IEnumerable<ModelId> ProvideModifiedModels([NotNull] Operation operation)
		{
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentNewModelOperationDependenciesProvider.ProvideModifiedModels";
			var argumentsBuilder = new StringBuilder();
			argumentsBuilder.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = __item0.ProvideModifiedModels(operation);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __item1)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __item1);
				throw;
			}
		}
		/// <summary>
		/// ProvideModifiedFields is forwarded; its InstanceFieldId sequence is returned unchanged.
		/// </summary>
		[NotNull]
		public IEnumerable<InstanceFieldId> ProvideModifiedFields([NotNull] Operation operation)
		{
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentNewModelOperationDependenciesProvider.ProvideModifiedFields";
			var argumentsBuilder = new StringBuilder();
			argumentsBuilder.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
			var stopwatch = Stopwatch.StartNew();
			try
			{
				var __result = __item0.ProvideModifiedFields(operation);
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __item1)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __item1);
				throw;
			}
		}
		/// <summary>
		/// Reading the property goes through the full logging path, so each access yields its own
		/// pair of Debug entries.
		/// </summary>
		[NotNull]
		public Type OperationType
		{
			get
			{
				const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentNewModelOperationDependenciesProvider.get_OperationType";
				var argumentsBuilder = new StringBuilder();
				// A property getter takes no arguments, so nothing is appended and the Arguments
				// value is empty text.
				_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
				var stopwatch = Stopwatch.StartNew();
				try
				{
					var __result = __item0.OperationType;
					stopwatch.Stop();
					_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
					return __result;
				}
				catch (Exception __item1)
				{
					_logger.Warning("{MethodName} throws {@Exception}", methodName, __item1);
					throw;
				}
			}
		}
	}
}
