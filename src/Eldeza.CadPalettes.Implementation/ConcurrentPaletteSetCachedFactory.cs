/*
 * Creates each palette set in the CAD palette manager at most once per known descriptor and hands
 * back the cached set on later calls. Provide first checks that the storage knows the descriptor,
 * then looks the set up under a lock or builds it. Building registers the set with the manager,
 * applies its docking modes and restores its control bar to the default rect. Only the manager
 * passed on the first call for a descriptor is used to create the set; later calls with another
 * manager get the cached set.
 */
using Eldeza.CadPlatform.Palettes;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Guard;
using Prisarix.CadInterop.CadPalettes;

namespace Eldeza.CadPalettes.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentPaletteSetCachedFactory : IConcurrentPaletteSetCachedFactory
{
    private readonly IConcurrentPaletteSetDescriptorStorage _paletteSetDescriptorStorage;

    private readonly Dictionary<IConcurrentPaletteSetDescriptor, PaletteSetInternal> _paletteSets = new();
    private readonly object _syncRoot = new();

    public ConcurrentPaletteSetCachedFactory(
        IConcurrentPaletteSetDescriptorStorage paletteSetDescriptorStorage)
    {
        ThrowIf.Argument.IsNull(paletteSetDescriptorStorage);
        _paletteSetDescriptorStorage = paletteSetDescriptorStorage;
    }

    public PaletteSetInternal Provide(CadPaletteManager paletteManager, IConcurrentPaletteSetDescriptor paletteSetDescriptor)
    {
        ThrowIf.Argument.IsNull(paletteSetDescriptor);

        // Unknown descriptors are refused before any locking, with the descriptor name as the
        // exception message.
        if (!_paletteSetDescriptorStorage.GetDescriptors().Contains(paletteSetDescriptor))
            throw new ArgumentException(paletteSetDescriptor.Name);

        PaletteSetInternal paletteSet;

        // Creation runs inside the lock, so two concurrent callers for the same descriptor cannot
        // both create a set; the later caller gets the cached one.
        lock (_syncRoot)
        {
            if (!_paletteSets.TryGetValue(paletteSetDescriptor, out paletteSet!))
            {
                paletteSet = CreatePaletteSet(paletteManager, paletteSetDescriptor);
                _paletteSets.Add(paletteSetDescriptor, paletteSet);
            }
        }

        ThrowIf.Variable.IsNull(paletteSet);

        return paletteSet;
    }

    private static CadPaletteSetParameters ToCadPaletteSetParameters(PaletteSetParameters parameters)
        => new()
        {
            EnableHideButton = parameters.EnableHideButton,
            EnablePropertiesButton = parameters.EnablePropertiesButton,
            EnableRolling = parameters.EnableRolling,
            Width = parameters.Width,
            Height = parameters.Height
        };

    private static PaletteSetInternal CreatePaletteSet(CadPaletteManager paletteManager,
        IConcurrentPaletteSetDescriptor paletteSetDescriptor)
    {
        var parameters = paletteSetDescriptor.Parameters;
        var cadPaletteSetParameters = ToCadPaletteSetParameters(parameters);
        var paletteSetId = paletteManager.CreatePaletteSet(paletteSetDescriptor.PersistentId, paletteSetDescriptor.Name, cadPaletteSetParameters);
        var docking = parameters.DefaultPosition;
        // Docking starts from the default position and ORs in each extra side, so a default of
        // Left with extras Top and Right yields Left|Top|Right.
        var dockingMode = parameters.AdditionalDockingModes
            .Aggregate
            (
                docking.ToGateDockingMode(),
                (current, additional) => current.AppendToDockingMode(additional)
            );

        paletteManager.SetDockingMode(paletteSetId, dockingMode);
        var rect = CadPaletteRect.CreateDefault();
        var orientation = docking.ToPreferredOrientation();
        paletteManager.RestoreControlBar(paletteSetId, orientation, rect);

        return new PaletteSetInternal(paletteSetId, new ControlAttacher(), docking);
    }
}
