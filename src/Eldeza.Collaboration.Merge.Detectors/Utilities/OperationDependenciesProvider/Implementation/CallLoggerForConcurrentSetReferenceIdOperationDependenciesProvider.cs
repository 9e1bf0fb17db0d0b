/*
 * Wraps another concurrent operation dependencies provider and forwards every interface member to
 * it unchanged, logging each call around the forwarding. Every member routes through Call. Call
 * writes a debug entry with the member name and a text form of the operation, then times the inner
 * call. On success it logs the result and the elapsed milliseconds; on failure it logs a warning
 * and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common;
using Prisarix.Common.Logging;

namespace Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation
{
	/// <summary>
	/// The debugger steps over these members, so stepping into a call lands in the decorated
	/// provider rather than in this wrapper.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClassAttribute]
	internal sealed class CallLoggerForConcurrentSetReferenceIdOperationDependenciesProvider : IConcurrentSpecificOperationDependenciesProvider
	{
		/// <summary>
		/// The trailing dot lets an appended member name form a full name, for example ending in
		/// ConcurrentSetReferenceIdOperationDependenciesProvider.ProvideUsedObjects. The prefix
		/// stays the same whatever the runtime type of the wrapped instance is.
		/// </summary>
		private const string TargetName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetReferenceIdOperationDependenciesProvider.";

		private readonly IConcurrentSpecificOperationDependenciesProvider _decorated;
		private readonly ILogger _logger;

		internal CallLoggerForConcurrentSetReferenceIdOperationDependenciesProvider(IConcurrentSpecificOperationDependenciesProvider decorated, ILogger logger)
		{
			// Both guards run before any assignment, so a constructed instance never holds a null
			// decorated provider or logger.
			Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			_decorated = decorated;
		}

		public IEnumerable<RepositoryObjectId> ProvideUsedObjects(Operation operation)
		{
			return Call(TargetName + "ProvideUsedObjects", DescribeArguments(operation), () => _decorated.ProvideUsedObjects(operation));
		}

		public IEnumerable<RepositoryObjectId> ProvideModifiedObjects(Operation operation)
		{
			return Call(TargetName + "ProvideModifiedObjects", DescribeArguments(operation), () => _decorated.ProvideModifiedObjects(operation));
		}

		public IEnumerable<ModelId> ProvideUsedModels(Operation operation)
		{
			return Call(TargetName + "ProvideUsedModels", DescribeArguments(operation), () => _decorated.ProvideUsedModels(operation));
		}

		public IEnumerable<ModelId> ProvideModifiedModels(Operation operation)
		{
			return Call(TargetName + "ProvideModifiedModels", DescribeArguments(operation), () => _decorated.ProvideModifiedModels(operation));
		}

		public IEnumerable<InstanceFieldId> ProvideModifiedFields(Operation operation)
		{
			return Call(TargetName + "ProvideModifiedFields", DescribeArguments(operation), () => _decorated.ProvideModifiedFields(operation));
		}

		public Type OperationType
		{
			get { return Call(TargetName + "get_OperationType", string.Empty, () => _decorated.OperationType); }
		}

		private static string DescribeArguments(Operation operation)
		{
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
			return arguments.ToString();
		}

		/// <summary>
		/// Timing stops when the call returns. If the decorated provider returns a deferred
		/// sequence, work done later during enumeration is not in the logged milliseconds.
		/// </summary>
		private T Call<T>(string methodName, string arguments, Func<T> call)
		{
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				T result = call();
				stopwatch.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				// The stopwatch is neither stopped nor reported on this path. The bare throw
				// rethrows the same exception, with its original stack trace, to the caller.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}
}
