/*
 * Places a dispose barrier in front of a container that also implements the read-only container
 * interface, the database id provider and IDisposable. Every query or update runs inside a scope
 * opened from one shared DisposeBlockerScopeManager, and the call is then forwarded to the
 * matching inner interface. Dispose marks the manager, calls its wait for open scopes, and only
 * then disposes the inner object.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Eldeza.CadViewDocuments;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;
using Prisarix.Scaffolding;

#nullable enable

namespace Eldeza.CadViewDocuments
{
	[DebuggerStepThrough]
	[InterceptorProxyClass]
	internal sealed class GuardFromConcurrentDisposeForConcurrentDwgViewDocumentContainer :
		IDisposable,
		IConcurrentDwgViewDocumentContainer,
		IConcurrentReadOnlyDwgViewDocumentContainer,
		IConcurrentViewDatabaseIdProvider
	{
		private readonly IConcurrentDwgViewDocumentContainer __item0;
		private readonly IConcurrentReadOnlyDwgViewDocumentContainer __item1;
		private readonly IConcurrentViewDatabaseIdProvider __item2;
		private readonly IDisposable __item3;
		/// <summary>
		/// A single manager is created per wrapper in the constructor and is shared by every
		/// member; it is never replaced.
		/// </summary>
		private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;
		internal GuardFromConcurrentDisposeForConcurrentDwgViewDocumentContainer(object __value)
		{
			Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
			_disposeBlockerScopeManager = new DisposeBlockerScopeManager();
			this.__item0 = (IConcurrentDwgViewDocumentContainer) __value;
			this.__item1 = (IConcurrentReadOnlyDwgViewDocumentContainer) __value;
			this.__item2 = (IConcurrentViewDatabaseIdProvider) __value;
			this.__item3 = (IDisposable) __value;
		}
		public Boolean TryAddViewDocument(CadDatabaseId databaseId, ViewId viewId, out DwgViewDocumentReference documentReference)
		{
			// The scope is opened before the inner call, so if opening throws, the inner container
			// is not touched. The using block closes the scope even when the inner call throws.
			// The return value and the out argument come from the inner call unchanged.
			using (var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return __item0.TryAddViewDocument(databaseId, viewId, out documentReference);
			}
		}
		public Boolean TryRemoveDocument(CadDatabaseId databaseId)
		{
			using (var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return __item0.TryRemoveDocument(databaseId);
			}
		}
		public Boolean TryGetDocument(ViewId viewId, out DwgViewDocumentReference documentReference)
		{
			using (var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return __item1.TryGetDocument(viewId, out documentReference);
			}
		}
		public Boolean TryGetDocument(CadDatabaseId databaseId, out DwgViewDocumentReference documentReference)
		{
			using (var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return __item1.TryGetDocument(databaseId, out documentReference);
			}
		}
		public Boolean TryGetViewId(CadDatabaseId databaseId, out ViewId viewId)
		{
			using (var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return __item1.TryGetViewId(databaseId, out viewId);
			}
		}
		public Boolean ContainsDocument(ViewId viewId)
		{
			using (var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return __item1.ContainsDocument(viewId);
			}
		}
		public ConstantList<ViewId> GetDocumentIds()
		{
			using (var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return __item1.GetDocumentIds();
			}
		}
		public bool TryGetDatabaseId(ViewId viewId, [MaybeNullWhen(false)] out CadDatabaseId databaseId)
		{
			using (var scope = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
			{
				return __item2.TryGetDatabaseId(viewId, out databaseId);
			}
		}
		public void Dispose()
		{
			// A false result from TryMarkDisposed returns at once, without waiting and without
			// disposing the inner object.
			if (!_disposeBlockerScopeManager.TryMarkDisposed())
			{
				return;
			}

			// The inner Dispose runs only after WaitForAllScopesToComplete returns. This order is
			// what ties inner disposal to the scopes the other members open; moving the Dispose
			// call above the wait would break that tie.
			_disposeBlockerScopeManager.WaitForAllScopesToComplete();
			__item3.Dispose();
		}
	}
}
