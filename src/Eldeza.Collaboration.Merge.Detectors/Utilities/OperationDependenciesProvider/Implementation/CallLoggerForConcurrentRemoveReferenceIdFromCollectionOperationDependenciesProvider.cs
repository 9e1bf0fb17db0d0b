/*
 * Wraps a concurrent-specific operation dependencies provider so that each call to it is logged
 * and timed, while results and exceptions pass through unchanged. Each member writes a Debug line
 * with the method name and the operation's string form, starts a Stopwatch, and forwards to the
 * wrapped provider. A successful call logs the returned value with its elapsed milliseconds. A
 * failing call logs a Warning holding the exception and rethrows it. The wrapped provider and
 * logger are fixed at construction and shared read-only by all members, so no call order is
 * required.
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
	/// DebuggerStepThrough makes the debugger step over these forwarding members instead of
	/// stopping in them.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	sealed class CallLoggerForConcurrentRemoveReferenceIdFromCollectionOperationDependenciesProvider : IConcurrentSpecificOperationDependenciesProvider
	{
		/// <summary>
		/// The provider all calls are delegated to; it is set once and guaranteed non-null after
		/// the constructor.
		/// </summary>
		private readonly IConcurrentSpecificOperationDependenciesProvider __item0;
		[NotNull]
		private readonly ILogger _logger;
		/// <summary>
		/// Null checks precede both assignments, so a null provider or logger throws before any
		/// field is set.
		/// </summary>
		internal CallLoggerForConcurrentRemoveReferenceIdFromCollectionOperationDependenciesProvider([NotNull] IConcurrentSpecificOperationDependenciesProvider __value, [NotNull] ILogger logger)
		{
			ThrowIf.Argument.IsNull(__value, nameof(__value));
			ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = __value;
		}
		/// <summary>
		/// The wrapped provider's sequence object is returned directly, with no copy or enumeration
		/// in between.
		/// </summary>
		[NotNull]
		public IEnumerable<RepositoryObjectId> ProvideUsedObjects([NotNull] Operation operation)
		{
			// The name in the log is
			// ConcurrentRemoveReferenceIdFromCollectionOperationDependenciesProvider, the wrapped
			// implementation, rather than this wrapper.
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentRemoveReferenceIdFromCollectionOperationDependenciesProvider.ProvideUsedObjects";
			var argumentsBuilder = new StringBuilder();
			// The operation is logged through its ToString followed by a trailing space; a null
			// operation becomes empty text and is forwarded unchanged.
			argumentsBuilder.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
			// The stopwatch starts after the entry log so that only the forwarded call is
			// measured.
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// If the provider returns a lazily evaluated sequence, the elapsed time reflects
				// only its creation; the cost of enumeration falls on the caller and is not logged
				// here.
				var __result = __item0.ProvideUsedObjects(operation);
				stopwatch.Stop();
				// Since this log call is within the try, an exception while logging the result is
				// treated like a provider failure and is logged and rethrown.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception __item1)
			{
				// The failure path records only the method name and exception; the stopwatch is
				// left running and its time is discarded.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, __item1);
				// Rethrowing with a bare throw preserves the exception object and its stack trace
				// for the caller.
				throw;
			}
		}
		/// <summary>
		/// ProvideModifiedObjects gets the same entry log, timed forward, and exit or failure log.
		/// </summary>
		[NotNull]
		public IEnumerable<RepositoryObjectId> ProvideModifiedObjects([NotNull] Operation operation)
		{
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentRemoveReferenceIdFromCollectionOperationDependenciesProvider.ProvideModifiedObjects";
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
		/// ProvideUsedModels is forwarded with identical logging, and its ModelId sequence is
		/// returned as received.
		/// </summary>
		[NotNull]
		public IEnumerable<ModelId> ProvideUsedModels([NotNull] Operation operation)
		{
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentRemoveReferenceIdFromCollectionOperationDependenciesProvider.ProvideUsedModels";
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
		/// ProvideModifiedModels uses the same wrapping, including the Warning and rethrow on
		/// failure.
		/// </summary>
		[NotNull]
		public IEnumerable<ModelId> ProvideModifiedModels([NotNull] Operation operation)
		{
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentRemoveReferenceIdFromCollectionOperationDependenciesProvider.ProvideModifiedModels";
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
		/// ProvideModifiedFields is forwarded the same way, and the InstanceFieldId sequence is
		/// passed back untouched.
		/// </summary>
		[NotNull]
		public IEnumerable<InstanceFieldId> ProvideModifiedFields([NotNull] Operation operation)
		{
			const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentRemoveReferenceIdFromCollectionOperationDependenciesProvider.ProvideModifiedFields";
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
		/// Every read of OperationType is logged and timed just like a method call, producing one
		/// entry and one exit line.
		/// </summary>
		[NotNull]
		public Type OperationType
		{
			get
			{
				const string methodName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation." + "ConcurrentRemoveReferenceIdFromCollectionOperationDependenciesProvider.get_OperationType";
				var argumentsBuilder = new StringBuilder();
				// With no parameters, the builder is never appended to, so the logged Arguments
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
