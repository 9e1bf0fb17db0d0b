/*
 * Logs calls made to an object that serves both as a per-database line type id cache and as a line
 * type id lookup. Set and Remove go to the cache view, and GetLineTypeIdOrDefault goes to the
 * lookup view. Each call logs its arguments at debug level. It then logs its elapsed time, and its
 * result where there is one, on success, or writes a warning with the exception before rethrowing
 * it.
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

	#region ConcurrentLineTypeIdsCache
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentLineTypeIdsCache : IConcurrentLineTypeIdsCache, IConcurrentLineTypeObjectIdProvider
	{
		private readonly IConcurrentLineTypeIdsCache __item0;
		/// <summary>
		/// This is the same object as the field above; both views are kept because the constructor
		/// requires both interfaces.
		/// </summary>
		private readonly IConcurrentLineTypeObjectIdProvider __item1;

		private readonly ILogger _logger;

		/// <summary>
		/// The object is taken untyped and cast twice; an object missing either interface fails
		/// here with InvalidCastException.
		/// </summary>
		internal CallLoggerForConcurrentLineTypeIdsCache(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = (IConcurrentLineTypeIdsCache)__value;
			__item1 = (IConcurrentLineTypeObjectIdProvider)__value;
		}

		public void Set(CadDatabaseId databaseId, DatabaseLineTypeIds lineTypeIds)
		{
			var _MethodName = "Eldeza.CadPlatform.Implementation.Drawing.ConcurrentLineTypeIdsCache.Set";
			var sb = new StringBuilder();
			// Both arguments are formatted through ToString into one space-separated text that
			// becomes the Arguments value.
			sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId {nameof(databaseId)} = {databaseId} ");
			sb.Append($"Eldeza.CadPlatform.Drawing.DatabaseLineTypeIds {nameof(lineTypeIds)} = {lineTypeIds} ");
			_logger.Debug("{MethodName} is called {Arguments}", _MethodName, sb.ToString());

			var sw = Stopwatch.StartNew();
			try
			{
				// The elapsed-time entry is written only when this call returns normally.
				__item0.Set(databaseId, lineTypeIds);
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _MethodName, sw.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{
				// Warning level marks the failure; the stopwatch is left running and its time is
				// not reported.
				_logger.Warning("{MethodName} throws {@Exception}", _MethodName, ex);
				throw;
			}
		}

		public void Remove(CadDatabaseId databaseId)
		{
			var _MethodName = "Eldeza.CadPlatform.Implementation.Drawing.ConcurrentLineTypeIdsCache.Remove";
			var sb = new StringBuilder();
			sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId {nameof(databaseId)} = {databaseId} ");
			_logger.Debug("{MethodName} is called {Arguments}", _MethodName, sb.ToString());

			var sw = Stopwatch.StartNew();
			try
			{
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

		public ObjectId GetLineTypeIdOrDefault(CadDatabaseCookie database, LineType lineType)
		{
			var _MethodName = "Eldeza.CadPlatform.Implementation.Drawing.ConcurrentLineTypeIdsCache.GetLineTypeIdOrDefault";
			var sb = new StringBuilder();
			sb.Append($"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie {nameof(database)} = {database} ");
			sb.Append($"Eldeza.CadPlatform.Drawing.LineType {nameof(lineType)} = {lineType} ");
			_logger.Debug("{MethodName} is called {Arguments}", _MethodName, sb.ToString());

			var sw = Stopwatch.StartNew();
			try
			{
				// Reads go through the lookup interface, not the cache interface used by Set and
				// Remove.
				var ReturnValueVariable = __item1.GetLineTypeIdOrDefault(database, lineType);
				sw.Stop();
				// The returned id is logged alongside the time.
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
