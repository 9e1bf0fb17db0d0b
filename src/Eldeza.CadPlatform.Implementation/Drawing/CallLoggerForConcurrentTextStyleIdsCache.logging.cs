/*
 * Logs calls made to an object that is both a per-database text style id cache and a text style id
 * lookup. Set and Remove reach it through the cache interface, and GetTextStyleIdOrDefault through
 * the lookup interface. Every call writes a debug entry with its arguments. It then writes either
 * a debug entry with the elapsed time and any result, or a warning carrying the exception, which
 * is rethrown.
 */
using System;
using Eldeza.CadPlatform.Drawing;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.CadPlatform.Implementation.Drawing
{
	using Eldeza.Interceptors;

	#region ConcurrentTextStyleIdsCache
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentTextStyleIdsCache : IConcurrentTextStyleIdsCache, IConcurrentTextStyleObjectIdProvider
	{
		private readonly IConcurrentTextStyleIdsCache __item0;
		/// <summary>
		/// Both fields reference the one wrapped object; they differ only in which interface's
		/// members they expose.
		/// </summary>
		private readonly IConcurrentTextStyleObjectIdProvider __item1;

		private readonly ILogger _logger;

		/// <summary>
		/// A value missing either interface makes one of the casts throw InvalidCastException, so
		/// construction fails rather than a later call.
		/// </summary>
		internal CallLoggerForConcurrentTextStyleIdsCache(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = (IConcurrentTextStyleIdsCache)__value;
			__item1 = (IConcurrentTextStyleObjectIdProvider)__value;
		}

		public void Set(CadDatabaseId databaseId, DatabaseTextStyleIds textStyleIds)
		{
			var _MethodName = "Eldeza.CadPlatform.Implementation.Drawing.ConcurrentTextStyleIdsCache.Set";
			var sb = new StringBuilder();
			// Each argument contributes its type name, parameter name and ToString text; a null
			// reference argument prints as empty text.
			sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId {nameof(databaseId)} = {databaseId} ");
			sb.Append($"Eldeza.CadPlatform.Drawing.DatabaseTextStyleIds {nameof(textStyleIds)} = {textStyleIds} ");
			_logger.Debug("{MethodName} is called {Arguments}", _MethodName, sb.ToString());

			var sw = Stopwatch.StartNew();
			try
			{
				__item0.Set(databaseId, textStyleIds);
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _MethodName, sw.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", _MethodName, ex);
				throw;
			}
		}

		public void Remove(CadDatabaseId databaseId)
		{
			var _MethodName = "Eldeza.CadPlatform.Implementation.Drawing.ConcurrentTextStyleIdsCache.Remove";
			var sb = new StringBuilder();
			sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId {nameof(databaseId)} = {databaseId} ");
			_logger.Debug("{MethodName} is called {Arguments}", _MethodName, sb.ToString());

			var sw = Stopwatch.StartNew();
			try
			{
				// Removal is forwarded for the given database id only; the log shows no result
				// because the method returns nothing.
				__item0.Remove(databaseId);
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _MethodName, sw.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", _MethodName, ex);
				throw;
			}
		}

		public ObjectId GetTextStyleIdOrDefault(CadDatabaseCookie database, TextStyle textStyle)
		{
			var _MethodName = "Eldeza.CadPlatform.Implementation.Drawing.ConcurrentTextStyleIdsCache.GetTextStyleIdOrDefault";
			var sb = new StringBuilder();
			sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie {nameof(database)} = {database} ");
			sb.Append($"Eldeza.CadPlatform.Drawing.TextStyle {nameof(textStyle)} = {textStyle} ");
			_logger.Debug("{MethodName} is called {Arguments}", _MethodName, sb.ToString());

			var sw = Stopwatch.StartNew();
			try
			{
				// Lookups use the provider view, while the writes above use the cache view.
				var ReturnValueVariable = __item1.GetTextStyleIdOrDefault(database, textStyle);
				sw.Stop();
				// The result and elapsed time are logged together, and only after a normal return.
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _MethodName, ReturnValueVariable, sw.ElapsedMilliseconds);
				return ReturnValueVariable;
			}
			catch (Exception ex)
			{
				_logger.Warning("{MethodName} throws {@Exception}", _MethodName, ex);
				throw;
			}
		}
	}
	#endregion
}
