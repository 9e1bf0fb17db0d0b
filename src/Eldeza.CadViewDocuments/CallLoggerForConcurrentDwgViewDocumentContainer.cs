/*
 * Logging proxy over one container object that also implements the read-only container interface,
 * the view-to-database id provider and IDisposable. Each member logs its arguments at debug level,
 * times the call on the matching inner interface, and logs the return value with the elapsed
 * milliseconds. On an exception it logs a warning and rethrows. Writes go through __item0, lookups
 * through __item1, the database id query through __item2 and disposal through __item3. All four
 * are casts of the same object, so every call sees one shared state, and the proxy adds no locking
 * or caching of its own.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text;
using Eldeza.CadViewDocuments;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

#nullable enable

namespace Eldeza.CadViewDocuments
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentDwgViewDocumentContainer :
		IDisposable,
		IConcurrentDwgViewDocumentContainer,
		IConcurrentReadOnlyDwgViewDocumentContainer,
		IConcurrentViewDatabaseIdProvider
	{
		private readonly IConcurrentDwgViewDocumentContainer __item0;
		private readonly IConcurrentReadOnlyDwgViewDocumentContainer __item1;
		private readonly IConcurrentViewDatabaseIdProvider __item2;
		private readonly IDisposable __item3;
		private readonly ILogger _logger;
		/// <summary>
		/// Null is rejected before the casts. An object lacking any of the four interfaces fails
		/// here with InvalidCastException, so a constructed proxy has a target for every member it
		/// forwards.
		/// </summary>
		internal CallLoggerForConcurrentDwgViewDocumentContainer(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			this.__item0 = (IConcurrentDwgViewDocumentContainer) __value;
			this.__item1 = (IConcurrentReadOnlyDwgViewDocumentContainer) __value;
			this.__item2 = (IConcurrentViewDatabaseIdProvider) __value;
			this.__item3 = (IDisposable) __value;
		}
		public Boolean TryAddViewDocument(CadDatabaseId databaseId, ViewId viewId, out DwgViewDocumentReference documentReference)
		{
			// The logged name is the wrapped container's method, not this proxy's, so entries read
			// as coming from ConcurrentDwgViewDocumentContainer itself.
			const string _method_name = "Eldeza.CadViewDocuments.ConcurrentDwgViewDocumentContainer.TryAddViewDocument";
			var _argument_list_sb = new StringBuilder();
			_argument_list_sb.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId databaseId = {databaseId} ");
			_argument_list_sb.Append($@"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
			_logger.Debug("{MethodName} is called {Arguments}", _method_name, _argument_list_sb.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				// documentReference is assigned by the inner call. The result is held in __result
				// so it can be logged before it is returned; a successful add taking 3 ms logs
				// "returns True for 3 ms".
				var __result = __item0.TryAddViewDocument(databaseId, viewId, out documentReference);
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _method_name, __result, sw.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception ex)
			{ 
				// Only the warning is written on failure: the stopwatch is neither stopped nor
				// reported, and throw keeps the original stack trace.
				_logger.Warning("{MethodName} throws {@Exception}", _method_name, ex);
				throw;
			}
		}
		public Boolean TryRemoveDocument(CadDatabaseId databaseId)
		{
			const string _method_name = "Eldeza.CadViewDocuments.ConcurrentDwgViewDocumentContainer.TryRemoveDocument";
			var _argument_list_sb = new StringBuilder();
			_argument_list_sb.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId databaseId = {databaseId} ");
			_logger.Debug("{MethodName} is called {Arguments}", _method_name, _argument_list_sb.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				var __result = __item0.TryRemoveDocument(databaseId);
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _method_name, __result, sw.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception ex)
			{ 
				_logger.Warning("{MethodName} throws {@Exception}", _method_name, ex);
				throw;
			}
		}
		public Boolean TryGetDocument(ViewId viewId, out DwgViewDocumentReference documentReference)
		{
			// This overload and the one taking a CadDatabaseId log the same method name, so their
			// entries differ only in the argument text, "viewId = …" here and "databaseId = …"
			// there.
			const string _method_name = "Eldeza.CadViewDocuments.ConcurrentDwgViewDocumentContainer.TryGetDocument";
			var _argument_list_sb = new StringBuilder();
			_argument_list_sb.Append($@"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
			_logger.Debug("{MethodName} is called {Arguments}", _method_name, _argument_list_sb.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				var __result = __item1.TryGetDocument(viewId, out documentReference);
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _method_name, __result, sw.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception ex)
			{ 
				_logger.Warning("{MethodName} throws {@Exception}", _method_name, ex);
				throw;
			}
		}
		public Boolean TryGetDocument(CadDatabaseId databaseId, out DwgViewDocumentReference documentReference)
		{
			const string _method_name = "Eldeza.CadViewDocuments.ConcurrentDwgViewDocumentContainer.TryGetDocument";
			var _argument_list_sb = new StringBuilder();
			_argument_list_sb.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId databaseId = {databaseId} ");
			_logger.Debug("{MethodName} is called {Arguments}", _method_name, _argument_list_sb.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				var __result = __item1.TryGetDocument(databaseId, out documentReference);
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _method_name, __result, sw.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception ex)
			{ 
				_logger.Warning("{MethodName} throws {@Exception}", _method_name, ex);
				throw;
			}
		}
		public Boolean TryGetViewId(CadDatabaseId databaseId, out ViewId viewId)
		{
			const string _method_name = "Eldeza.CadViewDocuments.ConcurrentDwgViewDocumentContainer.TryGetViewId";
			var _argument_list_sb = new StringBuilder();
			_argument_list_sb.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseId databaseId = {databaseId} ");
			_logger.Debug("{MethodName} is called {Arguments}", _method_name, _argument_list_sb.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				// viewId is an out value filled by the inner call. The return log shows only the
				// Boolean, not the view id that was found, so a lookup is traced by the database
				// id logged on entry.
				var __result = __item1.TryGetViewId(databaseId, out viewId);
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _method_name, __result, sw.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception ex)
			{ 
				_logger.Warning("{MethodName} throws {@Exception}", _method_name, ex);
				throw;
			}
		}
		public Boolean ContainsDocument(ViewId viewId)
		{
			const string _method_name = "Eldeza.CadViewDocuments.ConcurrentDwgViewDocumentContainer.ContainsDocument";
			var _argument_list_sb = new StringBuilder();
			_argument_list_sb.Append($@"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
			_logger.Debug("{MethodName} is called {Arguments}", _method_name, _argument_list_sb.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				var __result = __item1.ContainsDocument(viewId);
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _method_name, __result, sw.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception ex)
			{ 
				_logger.Warning("{MethodName} throws {@Exception}", _method_name, ex);
				throw;
			}
		}
		public ConstantList<ViewId> GetDocumentIds()
		{
			const string _method_name = "Eldeza.CadViewDocuments.ConcurrentDwgViewDocumentContainer.GetDocumentIds";
			var _argument_list_sb = new StringBuilder();
			// No arguments are appended, so the Arguments part of the entry log carries nothing.
			// The returned list itself is handed to the logger as the return value, so its text
			// depends on how the logger renders a ConstantList.
			_logger.Debug("{MethodName} is called {Arguments}", _method_name, _argument_list_sb.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				var __result = __item1.GetDocumentIds();
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _method_name, __result, sw.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception ex)
			{ 
				_logger.Warning("{MethodName} throws {@Exception}", _method_name, ex);
				throw;
			}
		}
		/// <summary>
		/// MaybeNullWhen(false) tells callers that databaseId may be null when this returns false.
		/// The proxy passes the inner provider's value through unchanged.
		/// </summary>
		public bool TryGetDatabaseId(ViewId viewId, [MaybeNullWhen(false)] out CadDatabaseId databaseId)
		{
			const string _method_name = "Eldeza.CadViewDocuments.ConcurrentDwgViewDocumentContainer.TryGetDatabaseId";
			var _argument_list_sb = new StringBuilder();
			_argument_list_sb.Append($@"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
			_logger.Debug("{MethodName} is called {Arguments}", _method_name, _argument_list_sb.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				var __result = __item2.TryGetDatabaseId(viewId, out databaseId);
				sw.Stop();
				_logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", _method_name, __result, sw.ElapsedMilliseconds);
				return __result;
			}
			catch (Exception ex)
			{ 
				_logger.Warning("{MethodName} throws {@Exception}", _method_name, ex);
				throw;
			}
		}
		public void Dispose()
		{
			// Dispose is logged and timed like the other members and reaches the inner object
			// through __item3. The proxy keeps no disposed flag of its own, so each call to it
			// reaches the inner Dispose.
			const string _method_name = "Eldeza.CadViewDocuments.ConcurrentDwgViewDocumentContainer.Dispose";
			var _argument_list_sb = new StringBuilder();
			_logger.Debug("{MethodName} is called {Arguments}", _method_name, _argument_list_sb.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				__item3.Dispose();
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _method_name, sw.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{ 
				_logger.Warning("{MethodName} throws {@Exception}", _method_name, ex);
				throw;
			}
		}
	}
}
