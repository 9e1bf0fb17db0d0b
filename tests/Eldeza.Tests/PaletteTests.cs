/*
 * Checks the cached palette set factory and the docking-mode conversions against CadApplication's
 * palette manager. The first test gives the factory a storage holding two descriptors. It expects
 * one cached palette set per stored descriptor and refuses a descriptor outside the storage. The
 * second test folds docking sides into a DockingMode flags value and checks that values outside
 * the handled sides throw.
 */
using System;
using Eldeza.CadPalettes.Implementation;
using Eldeza.CadPlatform.Palettes;
using Prisarix.CadInterop;
using Prisarix.CadInterop.CadPalettes;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The palette sets of the host stand-in's palette manager, as the cached factory makes them
/// (the palettes' WPF hosting does not run here).
/// </summary>
public sealed class PaletteTests
{
    [Fact]
    public void A_registered_descriptor_gets_one_palette_set_restored_at_its_default_side_and_an_unknown_one_is_refused()
    {
        // The palette manager that the palette sets are created on.
        var paletteManager = new CadApplication().CadPaletteManager;
        // This descriptor docks at Top by default and also allows Bottom.
        var specification = new Descriptor("Спецификация", new PaletteSetParameters(PaletteSetDockingMode.Top, new[] { PaletteSetDockingMode.Bottom }));
        var explorer = new Descriptor("Проводник", new PaletteSetParameters());
        // Only descriptors in this storage can be provided; any other throws.
        var factory = new ConcurrentPaletteSetCachedFactory(new ConcurrentPaletteSetDescriptorStorage(new[] { specification, explorer }));

        var first = factory.Provide(paletteManager, specification);

        // A second request for the same descriptor returns the same object, not a new set.
        Assert.Same(first, factory.Provide(paletteManager, specification));
        // The default docking side becomes the set's preferred orientation.
        Assert.Equal(PaletteSetPreferredOrientation.Top, first.PreferredOrientation);
        // A newly made set has no palettes yet.
        Assert.Empty(paletteManager.GetPalettes(first.Id));
        Assert.NotEqual(first.Id, factory.Provide(paletteManager, explorer).Id);
        // The exception message is just the refused descriptor's name.
        var refused = Assert.Throws<ArgumentException>(() => factory.Provide(paletteManager, new Descriptor("Чужая", new PaletteSetParameters())));
        Assert.Equal("Чужая", refused.Message);
    }

    [Fact]
    public void Docking_sides_add_up_to_one_docking_mode_and_an_undefined_side_is_refused()
    {
        // Adding Top twice changes nothing, since the sides combine as flags.
        var dockingMode = PaletteSetDockingMode.Left.ToGateDockingMode()
            .AppendToDockingMode(PaletteSetDockingMode.Top)
            .AppendToDockingMode(PaletteSetDockingMode.Top)
            .AppendToDockingMode(PaletteSetDockingMode.Bottom);

        Assert.Equal(DockingMode.Left | DockingMode.Top | DockingMode.Bottom, dockingMode);
        // A cast value that is not one of the handled sides is refused, both when appending and
        // when converting to an orientation.
        Assert.Throws<ArgumentOutOfRangeException>(() => DockingMode.Left.AppendToDockingMode((PaletteSetDockingMode)3));
        Assert.Throws<ArgumentOutOfRangeException>(() => ((PaletteSetDockingMode)16).ToPreferredOrientation());
    }

    private sealed class Descriptor : IConcurrentPaletteSetDescriptor
    {
        public Descriptor(string name, PaletteSetParameters parameters)
        {
            Name = name;
            Parameters = parameters;
        }

        public string Name { get; }

        public PaletteSetParameters Parameters { get; }

        /// <summary>
        /// Each descriptor gets a fresh id, so no two test descriptors share one.
        /// </summary>
        public Guid PersistentId { get; } = Guid.NewGuid();
    }
}
