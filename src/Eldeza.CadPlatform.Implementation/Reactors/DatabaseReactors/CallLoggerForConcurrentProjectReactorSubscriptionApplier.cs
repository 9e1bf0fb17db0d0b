/*
 * Wraps one object that implements the database attach and detach reactors and the document attach
 * and detach reactors, and logs each of the four callbacks around the call it forwards. Each
 * method writes a Debug entry with its argument text, times the forwarded call with a Stopwatch
 * and logs the elapsed milliseconds on return. On an exception it logs a Warning and rethrows the
 * exception unchanged. Each callback goes through the field typed as the interface that declares
 * it.
 */
#nullable disable
#region Предупреждения компилятора
#pragma warning disable CS0108
#endregion
using System;
using System.Text;
using Eldeza.CadViewDocuments;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.CadInterop.Objects.Primitives;
using CadDatabaseCookie = Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie;
using ViewId = Eldeza.ModelsRepository.DataProvider.ViewId;
using DwgViewDocumentReference = Eldeza.CadViewDocuments.DwgViewDocumentReference;

namespace Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors
{
	[System.Diagnostics.DebuggerStepThrough]
	[Eldeza.Interceptors.InterceptorProxyClass]
	internal sealed class CallLoggerForConcurrentProjectReactorSubscriptionApplier : IConcurrentDatabaseAttachReactor, IConcurrentDatabaseDetachReactor, IConcurrentDocumentAttachReactor, IConcurrentDocumentDetachReactor
	{
		/// <summary>
		/// All four fields hold the same wrapped object, each seen through a different interface.
		/// Database attach calls use __item0, database detach __item1, document attach __item2 and
		/// document detach __item3.
		/// </summary>
		private readonly IConcurrentDatabaseAttachReactor __item0;
		private readonly IConcurrentDatabaseDetachReactor __item1;
		private readonly IConcurrentDocumentAttachReactor __item2;
		private readonly IConcurrentDocumentDetachReactor __item3;
		private readonly Prisarix.Common.Logging.ILogger _logger;
		/// <summary>
		/// The guards reject a null object or logger. The four explicit casts run at construction,
		/// so the wrapped object must implement every interface or construction fails with
		/// InvalidCastException.
		/// </summary>
		internal CallLoggerForConcurrentProjectReactorSubscriptionApplier(
			global::System.Object __value,
			Prisarix.Common.Logging.ILogger logger)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
			_logger = logger;
			__item0 = (global::Eldeza.CadViewDocuments.IConcurrentDatabaseAttachReactor)__value;
			__item1 = (global::Eldeza.CadViewDocuments.IConcurrentDatabaseDetachReactor)__value;
			__item2 = (global::Eldeza.CadViewDocuments.IConcurrentDocumentAttachReactor)__value;
			__item3 = (global::Eldeza.CadViewDocuments.IConcurrentDocumentDetachReactor)__value;
		}

		public void DatabaseAttached(CadEnvironment cadEnvironment, CadDatabaseCookie database, DwgViewDocumentReference documentReference)
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.ConcurrentProjectReactorSubscriptionApplier.DatabaseAttached";
			System.Text.StringBuilder argumentBuilder = new System.Text.StringBuilder();
			// Neither cadEnvironment nor documentReference is logged by value; only the database
			// cookie is rendered through its ToString.
			argumentBuilder.Append($@"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
			argumentBuilder.Append($@"Eldeza.CadViewDocuments.DwgViewDocumentReference documentReference = RefLike type without ToString() method ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentBuilder.ToString());
			global::System.Diagnostics.Stopwatch watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				// Forwarded through the database-attach view, with arguments kept in the same
				// order and values.
				__item0.DatabaseAttached(cadEnvironment, database, documentReference);
				watch.Stop();
				// Milliseconds are logged only when the call returns normally; a failure produces
				// the Warning entry instead.
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		public void DatabaseWillBeDetached(CadEnvironment cadEnvironment, CadDatabaseCookie database, ViewId viewId)
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.ConcurrentProjectReactorSubscriptionApplier.DatabaseWillBeDetached";
			System.Text.StringBuilder argumentBuilder = new System.Text.StringBuilder();
			argumentBuilder.Append($@"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
			// Unlike the attach callbacks, the detach callbacks log a value for every argument
			// except cadEnvironment, since viewId is rendered through its ToString.
			argumentBuilder.Append($@"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentBuilder.ToString());
			global::System.Diagnostics.Stopwatch watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item1.DatabaseWillBeDetached(cadEnvironment, database, viewId);
				watch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// DocumentAttached takes a document cookie instead of a database cookie; the cookie is
		/// logged through its ToString and the call is forwarded through __item2.
		/// </summary>
		public void DocumentAttached(CadEnvironment cadEnvironment, CadDocumentCookie document, DwgViewDocumentReference documentReference)
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.ConcurrentProjectReactorSubscriptionApplier.DocumentAttached";
			System.Text.StringBuilder argumentBuilder = new System.Text.StringBuilder();
			argumentBuilder.Append($@"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDocumentCookie document = {document} ");
			argumentBuilder.Append($@"Eldeza.CadViewDocuments.DwgViewDocumentReference documentReference = RefLike type without ToString() method ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentBuilder.ToString());
			global::System.Diagnostics.Stopwatch watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item2.DocumentAttached(cadEnvironment, document, documentReference);
				watch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}

		/// <summary>
		/// DocumentWillBeDetached takes a database cookie and a view id, the same parameters as
		/// DatabaseWillBeDetached. It is forwarded through __item3, and the two are logged under
		/// different method names.
		/// </summary>
		public void DocumentWillBeDetached(CadEnvironment cadEnvironment, CadDatabaseCookie database, ViewId viewId)
		{
			const string methodName = "Eldeza.CadPlatform.Implementation.Reactors.DatabaseReactors.ConcurrentProjectReactorSubscriptionApplier.DocumentWillBeDetached";
			System.Text.StringBuilder argumentBuilder = new System.Text.StringBuilder();
			argumentBuilder.Append($@"Eldeza.CadPlatform.CadEnvironment cadEnvironment = RefLike type without ToString() method ");
			argumentBuilder.Append($@"Prisarix.CadInterop.Objects.Primitives.CadDatabaseCookie database = {database} ");
			argumentBuilder.Append($@"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
			_logger.Debug("{MethodName} is called {Arguments}", methodName, argumentBuilder.ToString());
			global::System.Diagnostics.Stopwatch watch = global::System.Diagnostics.Stopwatch.StartNew();
			try
			{
				__item3.DocumentWillBeDetached(cadEnvironment, database, viewId);
				watch.Stop();
				_logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, watch.ElapsedMilliseconds);
			}
			catch (global::System.Exception exception)
			{
				// The bare throw rethrows the original exception object with its stack trace, so
				// the wrapper adds log entries but never changes how a failure propagates.
				_logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
				throw;
			}
		}
	}
}
