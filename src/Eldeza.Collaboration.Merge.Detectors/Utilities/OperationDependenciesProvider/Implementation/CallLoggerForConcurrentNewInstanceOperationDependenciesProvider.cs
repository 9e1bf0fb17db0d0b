/*
 * Wraps another concurrent-specific operation dependencies provider and logs each of its members
 * without changing results or exceptions. Every call takes the same path: a Debug entry with the
 * target method name and the operation, a Stopwatch around the forwarded call, then a Debug exit
 * with the returned value and elapsed milliseconds. If the call fails, a Warning carrying the
 * exception is logged and the exception is rethrown. The only state is the wrapped provider and
 * the logger, both fixed at construction, so members can be called in any order.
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
	/// DebuggerStepThrough keeps the debugger from stopping inside these forwarding members while
	/// stepping.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	sealed class CallLoggerForConcurrentNewInstanceOperationDependenciesProvider : IConcurrentSpecificOperationDependenciesProvider
	{
		/// <summary>
		/// Receives every forwarded call; it is assigned once in the constructor and cannot be null
		/// afterwards.
		/// </summary>
		private readonly IConcurrentSpecificOperationDependenciesProvider __item0;
		[NotNull]
		private readonly ILogger _logger;
		/// <summary>
		/// Both arguments are checked before either field is assigned, so a null provider or logger
		/// throws and no partly built wrapper exists.
		/// </summary>
		internal CallLoggerForConcurrentNewInstanceOperationDependenciesProvider([NotNull] IConcurrentSpecificOperationDependenciesProvider __value, [NotNull] ILogger logger)
		{
			ThrowIf.Argument.IsNull(__value, nameof(__value));
			ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		/// <summary>
		/// Returns exactly the sequence object the wrapped provider returns, neither copied nor
		/// enumerated here.
		/// </summary>
		[NotNull]
		public IEnumerable<RepositoryObjectId> ProvideUsedObjects([NotNull] Operation operation)
		{
			// The constant names ConcurrentNewInstanceOperationDependenciesProvider rather than
			// this wrapper, so log entries read as calls on that provider.
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentNewInstanceOperationDependenciesProvider.ProvideUsedObjects";
			var argumentsBuilder = new StringBuilder();
			// Interpolation uses the operation's ToString; a null operation becomes empty text
			// here instead of throwing, and is still passed on unchanged.
			argumentsBuilder.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
			// Timing starts after the entry log, so the elapsed milliseconds cover only the
			// forwarded call.
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// If the result is a lazily built sequence, the timing and the logged value cover
				// only its creation. Work done later, when the caller enumerates it, is neither
				// timed nor logged.
				var __result = __item0.ProvideUsedObjects(operation);
				stopwatch.Stop();
				// This log is inside the try, so an exception raised while logging the result is
				// also reported as a Warning and rethrown.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __item1)
			{
				// On this path the stopwatch is left running and no elapsed time is recorded; only
				// the method name and the exception are logged.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __item1);
				// A bare throw rethrows the original exception with its stack trace, so callers
				// see the same failure they would without the wrapper.
				throw;
			}
		}
		/// <summary>
		/// Same entry, timing, exit and failure logging as above, forwarded to
		/// ProvideModifiedObjects.
		/// </summary>
		[NotNull]
		public IEnumerable<RepositoryObjectId> ProvideModifiedObjects([NotNull] Operation operation)
		{
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentNewInstanceOperationDependenciesProvider.ProvideModifiedObjects";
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
		/// Forwards to ProvideUsedModels with the same logging pattern; the ModelId sequence is
		/// returned as received.
		/// </summary>
		[NotNull]
		public IEnumerable<ModelId> ProvideUsedModels([NotNull] Operation operation)
		{
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentNewInstanceOperationDependenciesProvider.ProvideUsedModels";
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
		/// Forwards to ProvideModifiedModels with identical logging and rethrow behaviour.
		/// </summary>
		[NotNull]
		public IEnumerable<ModelId> ProvideModifiedModels([NotNull] Operation operation)
		{
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentNewInstanceOperationDependenciesProvider.ProvideModifiedModels";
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
		/// Forwards to ProvideModifiedFields; the InstanceFieldId sequence passes through
		/// unchanged.
		/// </summary>
		[NotNull]
		public IEnumerable<InstanceFieldId> ProvideModifiedFields([NotNull] Operation operation)
		{
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentNewInstanceOperationDependenciesProvider.ProvideModifiedFields";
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
		/// The getter is wrapped like the methods, so every read of OperationType writes a Debug
		/// entry and exit pair to the log.
		/// </summary>
		[NotNull]
		public Type OperationType
		{
			get
			{
				const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentNewInstanceOperationDependenciesProvider.get_OperationType";
				var argumentsBuilder = new StringBuilder();
				// There are no arguments to record, so the builder stays empty and the Arguments
				// placeholder receives empty text.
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
