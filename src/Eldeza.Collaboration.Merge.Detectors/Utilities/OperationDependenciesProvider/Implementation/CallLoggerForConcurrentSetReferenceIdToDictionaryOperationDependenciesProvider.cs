/*
 * A logging decorator for a concurrent operation dependencies provider. Each of the five Provide
 * methods and the OperationType getter hands its work to the wrapped provider through Call, so the
 * caller receives exactly what the wrapped provider returns or throws. The only added effects are
 * log entries: a debug line on entry, a debug line with the result and elapsed time on success,
 * and a warning carrying the exception on failure.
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
	internal sealed class CallLoggerForConcurrentSetReferenceIdToDictionaryOperationDependenciesProvider : IConcurrentSpecificOperationDependenciesProvider
	{
		private const string TargetName = "Eldeza.Collaboration.Merge.Detectors.Utilities.OperationDependenciesProvider.Implementation.ConcurrentSetReferenceIdToDictionaryOperationDependenciesProvider.";

		private readonly IConcurrentSpecificOperationDependenciesProvider _decorated;
		private readonly ILogger _logger;

		/// <summary>
		/// The guards reject a null argument before assignment, and every forwarded call then
		/// writes to this one logger.
		/// </summary>
		internal CallLoggerForConcurrentSetReferenceIdToDictionaryOperationDependenciesProvider(IConcurrentSpecificOperationDependenciesProvider decorated, ILogger logger)
		{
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
			// A property has no arguments, so an empty string takes the place of the described
			// operation in the entry log.
			get { return Call(TargetName + "get_OperationType", string.Empty, () => _decorated.OperationType); }
		}

		/// <summary>
		/// String interpolation uses the operation's ToString, and a null operation formats as
		/// nothing after the equals sign. The returned text always ends with a space.
		/// </summary>
		private static string DescribeArguments(Operation operation)
		{
			var arguments = new StringBuilder();
			arguments.Append($"Eldeza.Collaboration.Core.Operations.Operation operation = {operation} ");
			return arguments.ToString();
		}

		private T Call<T>(string methodName, string arguments, Func<T> call)
		{
			_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments);
			var stopwatch = Stopwatch.StartNew();
			try
			{
				// The delegate captures the operation from the calling member, so Call needs no
				// knowledge of which interface member it is forwarding.
				T result = call();
				stopwatch.Stop();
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
