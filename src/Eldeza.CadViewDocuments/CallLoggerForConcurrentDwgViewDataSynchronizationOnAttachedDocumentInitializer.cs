/*
 * Wraps one object that acts as both an attach reactor and a detach reactor, and passes each of
 * the two callbacks to it unchanged. Each callback writes a debug entry with its arguments, times
 * the inner call, and writes a debug entry with the elapsed milliseconds on a normal return. If
 * the inner call throws, it writes a warning with the exception and rethrows it. Both fields are
 * casts of the same constructor argument, so attach and detach reach one instance and share
 * whatever state it keeps.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

#nullable enable

namespace Eldeza.CadViewDocuments
{
	/// <summary>
	/// DebuggerStepThrough makes the debugger step over these wrapper bodies, so stepping in from a
	/// caller goes on into the wrapped reactor's code.
	/// </summary>
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentDwgViewDataSynchronizationOnAttachedDocumentInitializer :
		IConcurrentDatabaseAttachReactor,
		IConcurrentDatabaseDetachReactor
	{
		private readonly IConcurrentDatabaseAttachReactor __item0;
		private readonly IConcurrentDatabaseDetachReactor __item1;
		private readonly ILogger _logger;
		/// <summary>
		/// The argument must implement both reactor interfaces. The null checks run first, then
		/// each cast throws InvalidCastException if an interface is missing, so a bad object fails
		/// at construction rather than at the first callback.
		/// </summary>
		internal CallLoggerForConcurrentDwgViewDataSynchronizationOnAttachedDocumentInitializer(object __value, ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			this.__item0 = (IConcurrentDatabaseAttachReactor) __value;
			this.__item1 = (IConcurrentDatabaseDetachReactor) __value;
		}
		public void DatabaseAttached(CadEnvironment cadEnvironment, CadDatabaseCookie database, DwgViewDocumentReference documentReference)
		{
			const string _method_name = "Eldeza.CadViewDocuments.ConcurrentDwgViewDataSynchronizationOnAttachedDocumentInitializer.DatabaseAttached";
			var _argument_list_sb = new StringBuilder();
			// CadEnvironment and DwgViewDocumentReference are logged as fixed text instead of
			// their values; only database is formatted through string interpolation.
			_argument_list_sb.Append($@"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			_argument_list_sb.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
			_argument_list_sb.Append($@"Eldeza.CadViewDocuments.DwgViewDocumentReference documentReference = RefLike type without ToString() method ");
			_logger.Debug("{MethodName} is called {Arguments}", _method_name, _argument_list_sb.ToString());
			// Timing starts after the entry log, so the elapsed value covers only the inner call.
			// ElapsedMilliseconds truncates, so a 0.8 ms call is reported as 0 ms.
			var sw = Stopwatch.StartNew();
			try
			{
				__item0.DatabaseAttached(cadEnvironment, database, documentReference);
				sw.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", _method_name, sw.ElapsedMilliseconds);
			}
			catch (Exception ex)
			{ 
				// On failure no elapsed time is logged, and the bare throw rethrows the same
				// exception with its original stack trace, so callers see exactly what the inner
				// reactor threw.
				_logger.Warning("{MethodName} throws {@Exception}", _method_name, ex);
				throw;
			}
		}
		public void DatabaseWillBeDetached(CadEnvironment cadEnvironment, CadDatabaseCookie database, ViewId viewId)
		{
			const string _method_name = "Eldeza.CadViewDocuments.ConcurrentDwgViewDataSynchronizationOnAttachedDocumentInitializer.DatabaseWillBeDetached";
			var _argument_list_sb = new StringBuilder();
			_argument_list_sb.Append($@"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			_argument_list_sb.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
			_argument_list_sb.Append($@"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
			_logger.Debug("{MethodName} is called {Arguments}", _method_name, _argument_list_sb.ToString());
			var sw = Stopwatch.StartNew();
			try
			{
				__item1.DatabaseWillBeDetached(cadEnvironment, database, viewId);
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
