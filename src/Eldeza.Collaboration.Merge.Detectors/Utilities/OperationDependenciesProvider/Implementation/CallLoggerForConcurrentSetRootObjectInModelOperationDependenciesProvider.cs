/*
 * Forwards each dependencies query for an operation to a wrapped provider and logs it, without
 * altering arguments, results or exceptions. The public members differ only in the member name
 * they append to TargetName and the lambda they pass. Call does the entry log, the Stopwatch
 * timing, the result log and the warning on failure. Null checks in the constructor ensure both
 * collaborators exist before any member runs.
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
	[DebuggerStepThrough]
	[InterceptorProxyClassAttribute]
	internal sealed class CallLoggerForConcurrentSetRootObjectInModelOperationDependenciesProvider : IConcurrentSpecificOperationDependenciesProvider
	{
		/// <summary>
		/// Appending a member name such as "ProvideModifiedFields" after the final dot gives the
		/// full name written to the log for that call.
		/// </summary>
		private const string TargetName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetRootObjectInModelOperationDependenciesProvider.";

		private readonly IConcurrentSpecificOperationDependenciesProvider _decorated;
		private readonly ILogger _logger;

		internal CallLoggerForConcurrentSetRootObjectInModelOperationDependenciesProvider(IConcurrentSpecificOperationDependenciesProvider decorated, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(decorated, nameof(decorated));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			_decorated = decorated;
		}

		public IEnumerable<RepositoryObjectId> ProvideUsedObjects(Operation operation)
		{
			// The argument is formatted before the wrapped provider is called, so the operation's
			// ToString runs even when the call later fails.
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
			// Even the property read is timed and logged, so each access to OperationType produces
			// two debug entries on success.
			get { return Call(TargetName + "get_OperationType", string.Empty, () => _decorated.OperationType); }
		}

		private static string DescribeArguments(Operation operation)
		{
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
			return arguments.ToString();
		}

		private T Call<T>(string methodName, string arguments, Func<T> call)
		{
			// This entry is written before the stopwatch starts, so the time spent logging it is
			// not counted in the elapsed milliseconds.
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				T result = call();
				stopwatch.Stop();
				// ElapsedMilliseconds is a whole number of milliseconds, so a call shorter than
				// one millisecond is reported as 0.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
				return result;
			}
			catch (Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}
}
