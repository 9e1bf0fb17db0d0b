/*
 * Checks how a layers controller picks the layer a representation is drawn on. A layer named as an
 * override wins. An unknown override name falls back to the default layer the converter names for
 * that layer kind.
 */
using System;
using Eldeza.CadPlatform;
using Eldeza.CadViewEntities.Layers;
using Eldeza.LayersSettings.DataModel.LayerSettings;
using Prisarix.CadInterop.Objects.Primitives;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewEntities: the layer a view representation is drawn on, by the layer settings (Eldeza.LayersSettings) the converter maps.
/// </summary>
public sealed class ViewRepresentationTests
{
    [Fact]
    public void RepresentationIsDrawnOnItsOverridingLayerElseOnItsDefaultLayer()
    {
        var database = new CadDatabaseId(Guid.NewGuid());
        var converter = new ConcurrentLayerToObjectIdConverter(
            new IConcurrentLayerSettings[] { new ConcurrentElementLayerSettings(), new ConcurrentGraphicSymbolLayerSettings(), new ConcurrentLeaderLayerSettings(), new ConcurrentLayer0Settings() },
            new LayerObjectIdProvider());
        var layers = new LayersDataForRepresentationsDrawing.Builder(2);
        // Handle 1 is stored under the converter's own name for the element layer, so it serves as
        // that layer's default.
        layers.Add(new ObjectId(database, 1), converter.GetLayerName(Layer.Element, false), new LayerVisibilityState(false, false, true));
        layers.Add(new ObjectId(database, 2), "Ducts", new LayerVisibilityState(false, true, true));
        var controller = new LayersController(converter, layers.Build());

        var overridden = controller.TryGetLayerSlice("Ducts", Layer.Element, false)!;
        // "Absent" is in no layer data, so the element default, handle 1, is used.
        var byDefault = controller.TryGetLayerSlice("Absent", Layer.Element, false)!;

        Assert.Equal((2L, RepresentationLayerSource.Overridden, true), (overridden.Id.Handle, overridden.Source, overridden.VisibilityState.IsOff));
        Assert.Equal((1L, RepresentationLayerSource.Initialising), (byDefault.Id.Handle, byDefault.Source));
        // No layer was added under the leader layer's default name, so there is nothing to fall
        // back to.
        Assert.Null(controller.TryGetLayerSlice("", Layer.Leader, false));
    }
}
