/*
 * Wraps another IConcurrentOperationsMerger and logs each Merge call around the delegation. It
 * logs the argument at Debug, times the inner Merge with a Stopwatch, and logs the result with the
 * elapsed milliseconds. On any exception it logs at Warning and rethrows, so the wrapper neither
 * changes the result nor swallows a failure.
 */
namespace Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging;

using System.Diagnostics;
using System.Text;

using Eldeza.Collaboration.Merge.Operations;
using Eldeza.Interceptors;

using Prisarix.Common.Logging;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentOperationsMerger : IConcurrentOperationsMerger
{
	/// <summary>
	/// The wrapped merger does the real work; every call is forwarded to it unchanged.
	/// </summary>
	private readonly IConcurrentOperationsMerger _concurrentOperationsMerger;
	
	/// <summary>
	/// Receives the Debug entry and exit lines and the Warning on failure.
	/// </summary>
	private readonly ILogger _logger;

	
	/// <summary>
	/// Internal constructor; both dependencies are null-checked before being stored.
	/// </summary>
	internal CallLoggerForConcurrentOperationsMerger(IConcurrentOperationsMerger concurrentOperationsMerger, ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(concurrentOperationsMerger);
		Guard.ThrowIf.Argument.IsNull(logger);

		_concurrentOperationsMerger = concurrentOperationsMerger;

		_logger = logger;
	}
	
	
	public OperationsMergeResult Merge(MergedOperations mergedOperations)
	{
		// The logged name is that of the inner ConcurrentOperationsMerger.Merge, not this proxy,
		// so log lines read as if they came from the wrapped method.
		const string methodName = "Eldeza.Collaboration.Merge.Detectors.OverlappingOperations.OperationsMerging.ConcurrentOperationsMerger.Merge";

		var arguments = new StringBuilder();

		arguments.Append($"Eldeza.Collaboration.Merge.Operations.MergedOperations mergedOperations = {mergedOperations} ");

		// The message template uses named placeholders, so the method name and arguments are
		// passed as separate values.
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

		// Timing starts after the entry log, so logging cost is excluded; the failure path logs no
		// elapsed time.
		var sw = Stopwatch.StartNew();

		try
		{
			var result = _concurrentOperationsMerger.Merge(mergedOperations);

			sw.Stop();

			// Stopping the clock before logging keeps the exit log's own cost out of
			// ElapsedMilliseconds.
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, sw.ElapsedMilliseconds);

			return result;
		}
		catch (Exception ex)
		{
			// The @ marks the exception for structured capture in the log entry.
			_logger.Warning("{MethodName} throws {@Exception}", methodName, ex);

			// A bare throw rethrows the caught exception with its original stack trace, so callers
			// see the inner merger's failure unchanged.
			throw;
		}
	}
}
