/*
 * Logs each call to the text-style creation and text-style id lookup interfaces before handing it
 * to one wrapped object that implements both. Every method logs its arguments at Debug level, runs
 * the inner call under a Stopwatch, and logs the result and elapsed milliseconds when the call
 * returns. If the call throws, it logs a Warning and rethrows the same exception. Creation and
 * removal go to the creator interface, and lookup goes to the id-provider interface.
 */
using System;
using Eldeza.CadPlatform.Drawing;
using Eldeza.Interceptors;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

namespace Eldeza.CadPlatform.Implementation.Drawing;

[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTextStyleManager : IConcurrentTextStyleCreator, IConcurrentTextStyleObjectIdProvider
{
	/// <summary>
	/// Both fields hold the object passed as __value, cast once to each interface in the
	/// constructor.
	/// </summary>
	private readonly IConcurrentTextStyleCreator _textStyleCreator;
	private readonly IConcurrentTextStyleObjectIdProvider _textStyleObjectIdProvider;
	private readonly ILogger _logger;

	/// <summary>
	/// Passing null for either argument fails the guards. An object missing one of the two
	/// interfaces fails a cast with InvalidCastException, so no partly working proxy can exist.
	/// </summary>
	internal CallLoggerForConcurrentTextStyleManager([NotNull] object __value, [NotNull] ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
		Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

		_logger = logger;
		_textStyleCreator = (IConcurrentTextStyleCreator) __value;
		_textStyleObjectIdProvider = (IConcurrentTextStyleObjectIdProvider) __value;
	}

	public void CreateTextStyles( OpenCadObjectService openCadObjectService,
		CadDatabaseCookie database)
	{
		// The method name logged here belongs to ConcurrentTextStyleManager rather than to this
		// proxy.
		string methodId = "Eldeza.CadPlatform.Implementation.Drawing.ConcurrentTextStyleManager.CreateTextStyles";

		var s = new System.Text.StringBuilder();
		// The service argument cannot be formatted, so a fixed description is appended in its
		// place, ahead of the database cookie.
		s.Append("Prisarix.CadInterop.Services.OpenCadObjectService openCadObjectService = RefLike type without ToString() method ");
		s.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodId,
			s.ToString());
		// The stopwatch starts only after the "is called" entry, so logging cost stays out of the
		// measured time.
		var sw = System.Diagnostics.Stopwatch.StartNew();

		try
		{
			_textStyleCreator.CreateTextStyles( openCadObjectService,
				 database);

			sw.Stop();
			_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodId,
				sw.ElapsedMilliseconds);
		}
		catch (Exception ex)
		{
			// No elapsed time is logged for a throwing call. Because of the bare throw, callers
			// still see the original exception and stack trace.
			_logger.Warning("{MethodName} throws {@Exception}", methodId, ex);
			throw;
		}
	}

	public void RemoveTextStyles(
		CadDatabaseId databaseId)
	{
		string methodId = "Eldeza.CadPlatform.Implementation.Drawing.ConcurrentTextStyleManager.RemoveTextStyles";

		var s = new System.Text.StringBuilder();
		s.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId databaseId = {databaseId} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodId,
			s.ToString());
		var sw = System.Diagnostics.Stopwatch.StartNew();

		try
		{
			// RemoveTextStyles is keyed by database id rather than by the database cookie that
			// creation takes.
			_textStyleCreator.RemoveTextStyles( databaseId);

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

	public ObjectId GetTextStyleIdOrDefault(
		CadDatabaseCookie database, TextStyle textStyle)
	{
		string methodId =
			"Eldeza.CadPlatform.Implementation.Drawing.ConcurrentTextStyleManager.GetTextStyleIdOrDefault";

		var s = new System.Text.StringBuilder();
		s.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
		s.Append($"Eldeza.CadPlatform.Drawing.TextStyle textStyle = {textStyle} ");

		_logger.Debug("{MethodName} is called {Arguments}", methodId,
			s.ToString());
		var sw = System.Diagnostics.Stopwatch.StartNew();

		try
		{
			// The lookup result is logged by value before it is returned unchanged.
			var returnValue = _textStyleObjectIdProvider.GetTextStyleIdOrDefault( database,
				 textStyle);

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
