/*
 * Wraps a cache synchronizer and logs its single method. It logs the call and its argument text at
 * Debug and times the forwarded call with a Stopwatch. It then logs the elapsed milliseconds at
 * Debug, or logs any exception at Warning and rethrows it.
 */
#nullable enable

using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.Synchronization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentSheetStampPartsCacheSynchronizer :
	IConcurrentOnOpenDrawingViewCacheSynchronizer
{
	private readonly IConcurrentOnOpenDrawingViewCacheSynchronizer _synchronizer;
	private readonly ILogger _logger;

	/// <summary>
	/// Stores the synchronizer after checking both arguments for null; no cast is needed because
	/// the parameter already has the interface type.
	/// </summary>
	internal CallLoggerForConcurrentSheetStampPartsCacheSynchronizer(
		IConcurrentOnOpenDrawingViewCacheSynchronizer value,
		ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(value, nameof(value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
		_logger = logger;
		_synchronizer = value;
	}

	public void EnsureCacheCreated(ConstantList<ViewId> viewIds)
	{
		// The logged name drops this class's CallLoggerFor prefix, so entries read as calls on
		// ConcurrentSheetStampPartsCacheSynchronizer.
		const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetStampPartsCacheSynchronizer.EnsureCacheCreated";
		var arguments = new StringBuilder();
		// viewIds is rendered through its ToString, so what the log shows about the list depends
		// on that type's implementation.
		arguments.Append($"Prisarix.Collections.WriteProtected.Constant.List.ConstantList<Eldeza.ModelsRepository.DataProvider.ViewId> viewIds = {viewIds} ");
		_logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
		var stopwatch = Stopwatch.StartNew();
		try
		{
			_synchronizer.EnsureCacheCreated(viewIds);
			stopwatch.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
		}
		catch (Exception exception)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
			// A bare throw keeps the original stack trace; the elapsed time is not logged on this
			// path.
			throw;
		}
	}
}
