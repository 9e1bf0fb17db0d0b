/*
 * Attaches the CAD view reactor to the environment's view reactor manager when the application
 * initializes, and detaches the same instance when it deinitializes.
 */
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Prisarix.CadInterop.Reactors.ViewReactor;
using IViewReactor=Prisarix.CadInterop.Reactors.ViewReactor.IViewReactor;

namespace Eldeza.CadPlatform.Implementation.Reactors.ViewReactors;

[ApplicationLifetimeReactor]
internal sealed class ConcurrentViewReactorRegister : IConcurrentApplicationLifetimeReactor
{
	private readonly ICadViewReactor _viewReactor;

	public ConcurrentViewReactorRegister(ICadViewReactor viewReactor)
	{
		Guard.ThrowIf.Argument.IsNull(viewReactor);

		_viewReactor = viewReactor;
	}

	public void OnInitialize(
		CadEnvironment environment,
		ExtendedCadEnvironment extendedCadEnvironment)
	{
		// The cast to the interop IViewReactor succeeds for CadViewReactor and its logging proxy.
		// An implementation lacking that interface throws InvalidCastException.
		extendedCadEnvironment.ViewReactorManager.AddViewReactor((IViewReactor)_viewReactor);
	}

	public void OnDeinitialize(
		ExtendedCadEnvironment extendedCadEnvironment)
	{
		// The instance removed is the one stored at construction, the same one added in
		// OnInitialize.
		extendedCadEnvironment.ViewReactorManager.RemoveViewReactor((IViewReactor)_viewReactor);
	}
}
