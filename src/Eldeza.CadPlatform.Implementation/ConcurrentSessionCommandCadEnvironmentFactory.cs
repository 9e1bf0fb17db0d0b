/*
 * Builds a SessionCommandCadEnvironment from an initialized interop environment and rejects an
 * uninitialized struct. It also passes in the injected concurrent environment factory, which every
 * environment it creates receives alongside the raw one.
 */
namespace Eldeza.CadPlatform.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentSessionCommandCadEnvironmentFactory : IConcurrentSessionCommandCadEnvironmentFactory
{
    private readonly IConcurrentCadEnvironmentFactory _cadEnvironmentFactory;

    public ConcurrentSessionCommandCadEnvironmentFactory(IConcurrentCadEnvironmentFactory cadEnvironmentFactory)
    {
        Guard.ThrowIf.Argument.IsNull(cadEnvironmentFactory, nameof(cadEnvironmentFactory));
        _cadEnvironmentFactory = cadEnvironmentFactory;
    }

    public SessionCommandCadEnvironment Create(Prisarix.CadInterop.CadEnvironment cadEnvironment)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
        return new SessionCommandCadEnvironment(cadEnvironment, _cadEnvironmentFactory);
    }
}
