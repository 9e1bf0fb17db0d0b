/*
 * Turns an interop CAD environment into the platform's CadEnvironment wrapper, keeping the
 * injected factories in fields so that Create needs only the interop value.
 */
using Eldeza.CadPlatform.Jiging;
using Eldeza.CadPlatform.Palettes;
using Eldeza.CadPlatform.Services;

namespace Eldeza.CadPlatform.Implementation;

/// <summary>
/// One instance per application lifetime scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentCadEnvironmentFactory : IConcurrentCadEnvironmentFactory
{
    private readonly IPaletteSetDelegateCachedFactory _paletteSetDelegateCachedFactory;
    private readonly IJigFactoryCreator _jigFactoryCreator;
    private readonly IInputManagerFactory _inputManagerFactory;

    public ConcurrentCadEnvironmentFactory(
        IPaletteSetDelegateCachedFactory paletteSetDelegateCachedFactory,
        IJigFactoryCreator jigFactoryCreator, 
        IInputManagerFactory inputManagerFactory)
    {
        // Each dependency is checked before it is stored, so Create never passes a null factory
        // into a wrapper.
        Guard.ThrowIf.Argument.IsNull(paletteSetDelegateCachedFactory, nameof(paletteSetDelegateCachedFactory));
        Guard.ThrowIf.Argument.IsNull(inputManagerFactory, nameof(inputManagerFactory));
        Guard.ThrowIf.Argument.IsNull(jigFactoryCreator, nameof(jigFactoryCreator));

        _paletteSetDelegateCachedFactory = paletteSetDelegateCachedFactory;
        _jigFactoryCreator = jigFactoryCreator;
        _inputManagerFactory = inputManagerFactory;
    }

    /// <summary>
    /// Rejects a default interop environment struct; every wrapper shares this factory's palette,
    /// input and jig factories.
    /// </summary>
    public CadEnvironment Create(Prisarix.CadInterop.CadEnvironment cadEnvironment)
    {
        // A struct argument cannot be null, so its IsInitialized flag is checked instead of the
        // null guard used in the constructor.
        Guard.ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));

        // The wrapper takes the input manager factory before the jig factory creator, the reverse
        // of this constructor's parameter order.
        return new CadEnvironment(cadEnvironment, _paletteSetDelegateCachedFactory, _inputManagerFactory, _jigFactoryCreator);
    }
}
