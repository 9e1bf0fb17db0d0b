/*
 * Wraps an initialized interop environment in an ExtendedCadEnvironment. It rejects an
 * uninitialized struct first, and one factory serves each application lifetime scope.
 */
namespace Eldeza.CadPlatform.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentExtendedCadEnvironmentFactory : IConcurrentExtendedCadEnvironmentFactory

{
    public ExtendedCadEnvironment Create(Prisarix.CadInterop.CadEnvironment cadEnvironment)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

        return new ExtendedCadEnvironment(cadEnvironment);
    }
}
