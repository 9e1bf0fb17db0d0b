/*
 * Finds every type marked with PaletteSetDescriptorAttribute, checks each one against
 * IConcurrentPaletteSetDescriptor, and registers each as a singleton in the application lifetime
 * scope.
 */
using Eldeza.CadPlatform.Palettes;
using Eldeza.Core.Container;
using Eldeza.Container.Registration;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Guard;

namespace Eldeza.CadPalettes.Implementation;

[CustomRegistrator]
internal sealed class PaletteSetDescriptorRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        ThrowIf.Argument.IsNull(typesProvider);
        // An empty scan yields an empty array rather than failing.
        return typesProvider
            .TypesWithAttribute<PaletteSetDescriptorAttribute>()
            .ThrowIfNotAssignableTo<IConcurrentPaletteSetDescriptor>()
            .Select(type => new SingletonRegistration<IApplicationLifetimeTag>(type))
            .ToArray();
    }
}
