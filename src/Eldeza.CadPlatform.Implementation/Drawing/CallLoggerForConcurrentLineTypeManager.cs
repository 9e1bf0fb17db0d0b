/*
 * Logs every call to the line-type loading and line-type id lookup interfaces, then passes it on
 * to one wrapped object that implements both. Each method writes a Debug entry with its formatted
 * arguments and times the inner call with a Stopwatch. It then writes a second Debug entry with
 * the result, if there is one, and the elapsed milliseconds. On any exception it writes a Warning
 * and rethrows. The proxy keeps only the wrapped object and the logger, and adds no ordering or
 * locking of its own.
 */
using System;
using Eldeza.CadPlatform.Drawing;
using Eldeza.Interceptors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.Drawing;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these wrapper bodies instead of stopping inside
/// them.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentLineTypeManager : IConcurrentLineTypeObjectIdProvider, IConcurrentLineTypeLoader
{
	/// <summary>
	/// Both fields refer to the same object, seen through the two interfaces it has to implement.
	/// </summary>
	private readonly IConcurrentLineTypeLoader _lineTypeLoader;
	private readonly IConcurrentLineTypeObjectIdProvider _lineTypeObjectIdProvider;
	private readonly ILogger _logger;

	/// <summary>
	/// __value is typed object so that one instance can back both interfaces. The null guards run
	/// first, and a value lacking either interface makes the casts below throw
	/// InvalidCastException.
	/// </summary>
	internal CallLoggerForConcurrentLineTypeManager([NotNull] object __value, [NotNull] ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

		_logger = logger;
		_lineTypeLoader = (IConcurrentLineTypeLoader) __value;
		_lineTypeObjectIdProvider = (IConcurrentLineTypeObjectIdProvider) __value;
	}

	public bool TryLoadLineTypes(CadDatabaseCookie database,
		OpenCadObjectService openObjectService)
	{
		// The logged name is the ConcurrentLineTypeManager method, not this class, so log entries
		// read as calls to that type.
		string methodId = "Eldeza.CadPlatform.Implementation.Drawing.ConcurrentLineTypeManager.TryLoadLineTypes";

		var s = new System.Text.StringBuilder();
		s.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
		// openObjectService is written as fixed text rather than its value, since its ref-like
		// type has no ToString to call.
		s.Append("Prisarix.CadInterop.Services.OpenCadObjectService openObjectService = RefLike type without ToString() method ");

		_logger.Debug("{MethodName} is called {Arguments}", methodId,
			s.ToString());
		// Timing starts after the first log entry, so formatting and logging the arguments are not
		// counted in the elapsed time.
		var sw = System.Diagnostics.Stopwatch.StartNew();

		try
		{
			var returnValue = _lineTypeLoader.TryLoadLineTypes( database,
				 openObjectService);

			sw.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodId,
				returnValue, sw.ElapsedMilliseconds);

			return returnValue;
		}
		catch (Exception ex)
		{
			// The timer is not read on this path, so the warning carries no elapsed time. The bare
			// throw rethrows the same exception with its original stack trace.
			_logger.Warning("{MethodName} throws {@Exception}", methodId, ex);
			throw;
		}
	}

	public void UnloadLineTypes(
		CadDatabaseId databaseId)
	{
		string methodId = "Eldeza.CadPlatform.Implementation.Drawing.ConcurrentLineTypeManager.UnloadLineTypes";

		var s = new System.Text.StringBuilder();
		s.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId databaseId = {databaseId} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodId,
			s.ToString());
		var sw = System.Diagnostics.Stopwatch.StartNew();

		try
		{
			// UnloadLineTypes returns nothing, so the closing entry reports only the elapsed
			// milliseconds.
			_lineTypeLoader.UnloadLineTypes( databaseId);

			sw.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodId,
				sw.ElapsedMilliseconds);
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodId, ex);
			throw;
		}
	}

	public ObjectId GetLineTypeIdOrDefault(
		CadDatabaseCookie database, LineType lineType)
	{
		string methodId =
			"Eldeza.CadPlatform.Implementation.Drawing.ConcurrentLineTypeManager.GetLineTypeIdOrDefault";

		var s = new System.Text.StringBuilder();
		s.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
		s.Append($"Eldeza.CadPlatform.Drawing.LineType lineType = {lineType} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodId,
			s.ToString());
		var sw = System.Diagnostics.Stopwatch.StartNew();

		try
		{
			// The lookup goes through the id-provider field, which holds the same object as
			// _lineTypeLoader.
			var returnValue = _lineTypeObjectIdProvider.GetLineTypeIdOrDefault( database,
				 lineType);

			sw.Stop();
			_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodId,
				returnValue, sw.ElapsedMilliseconds);

			return returnValue;
		}
		catch (Exception ex)
		{
			_logger.Warning("{MethodName} throws {@Exception}", methodId, ex);
			throw;
		}
	}
}
