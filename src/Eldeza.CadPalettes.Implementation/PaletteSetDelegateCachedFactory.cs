/*
 * Builds a new PaletteSetDelegate on every call, wrapping the palette set returned by the
 * concurrent cached factory. Delegates are therefore not cached, while the underlying set is
 * shared per descriptor. Constructing the delegate adds the placeholder palette when the set is
 * empty.
 */
using Eldeza.CadPlatform.Palettes;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Guard;
using Prisarix.CadInterop.CadPalettes;

namespace Eldeza.CadPalettes.Implementation;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class PaletteSetDelegateCachedFactory : IPaletteSetDelegateCachedFactory
{
    private readonly IConcurrentPaletteSetCachedFactory _paletteSetCachedFactory;


    public PaletteSetDelegateCachedFactory(
        IConcurrentPaletteSetCachedFactory paletteSetCachedFactory)
    {
        ThrowIf.Argument.IsNull(paletteSetCachedFactory);
        _paletteSetCachedFactory = paletteSetCachedFactory;
    }

    public IPaletteSetDelegate Provide(CadPaletteManager paletteManager, IConcurrentPaletteSetDescriptor paletteSetDescriptor)
    {
        ThrowIf.Argument.IsNull(paletteSetDescriptor);
        var paletteSet = _paletteSetCachedFactory.Provide(paletteManager, paletteSetDescriptor);
        return new PaletteSetDelegate(paletteManager, paletteSet);
    }
}
