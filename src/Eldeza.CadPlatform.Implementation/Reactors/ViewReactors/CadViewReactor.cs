/*
 * Receives view notifications from the CAD interop layer and forwards each one to every registered
 * platform view listener. When the shared listener holder reports no listeners, it returns early.
 * The two IViewReactor names are disambiguated by alias: CoreViewReactor is the platform
 * interface, and IViewReactor is the interop one.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.ViewReactor;
using CoreViewReactor = Eldeza.CadPlatform.Reactors.ViewReactors.IViewReactor;
using IViewReactor=Prisarix.CadInterop.Reactors.ViewReactor.IViewReactor;

namespace Eldeza.CadPlatform.Implementation.Reactors.ViewReactors;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class CadViewReactor : ICadViewReactor, IViewReactor
{
	private readonly IConcurrentReactorListenerHolder<CoreViewReactor> _reactorListenerHolder;

	public CadViewReactor(IConcurrentReactorListenerHolder<CoreViewReactor> reactorListenerHolder)
	{
		Guard.ThrowIf.Argument.IsNull(reactorListenerHolder);

		_reactorListenerHolder = reactorListenerHolder;
	}

	public void ViewUpdated(CadDocumentCookie documentCookie, ViewProps viewProps)
	{
		Guard.ThrowIf.Argument.IsNull(documentCookie);

		// The early return only skips fetching the snapshot; a loop over an empty array would also
		// do nothing.
		if (_reactorListenerHolder.NoListeners())
		{
			return;
		}

		// The snapshot is fixed for this pass. An exception from one listener is not caught and
		// stops the remaining ones.
		foreach (var viewReactor in _reactorListenerHolder.GetListeners())
		{
			viewReactor.ViewUpdated(documentCookie, viewProps);
		}
	}

	public void ViewsSetChanged(CadDocumentCookie documentCookie, IReadOnlySet<UIntPtr> actualViewIds)
	{
		// The view id set and the cookie are both required, so the check happens before any
		// listener is reached.
		Guard.ThrowIf.Argument.IsNull(actualViewIds);
		Guard.ThrowIf.Argument.IsNull(documentCookie);

		if (_reactorListenerHolder.NoListeners())
		{
			return;
		}
		
		foreach (var viewReactor in _reactorListenerHolder.GetListeners())
		{
			viewReactor.ViewsSetChanged(documentCookie, actualViewIds);
		}
	}
}
