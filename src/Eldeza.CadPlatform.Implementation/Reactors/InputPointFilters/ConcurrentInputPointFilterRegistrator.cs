/*
 * Ties the input-point filter document reactor to application lifetime. On initialization it
 * registers the injected reactor with the document manager registrator. On deinitialization it
 * unregisters that same instance, so each registration is paired with removal of the same object.
 */
using Eldeza.CadPlatform.ApplicationLifetimeReactors;
using Eldeza.CadPlatform.Reactors;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;

namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters;

[ApplicationLifetimeReactor]
internal sealed class ConcurrentInputPointFilterRegistrator : IConcurrentApplicationLifetimeReactor
{
	public ConcurrentInputPointFilterRegistrator(IInputPointFilterDocumentReactor reactor)
	{
		ThrowIf.Argument.IsNull(reactor, nameof(reactor));

		_documentReactor = reactor;
	}

	public void OnInitialize(
		CadEnvironment environment,
		ExtendedCadEnvironment extendedCadEnvironment)
	{
		extendedCadEnvironment
			.DocManagerReactorRegistrator
			.Registrate(_documentReactor);
	}

	public void OnDeinitialize(ExtendedCadEnvironment extendedCadEnvironment)
	{
		extendedCadEnvironment
			.DocManagerReactorRegistrator
			.Unregistrate(_documentReactor);
	}

	private readonly IInputPointFilterDocumentReactor _documentReactor;
}
