/*
 * Builds one product holding two instances and two views. The plan view gets a layer for each
 * instance and the section view gets a layer for the duct only. Per-view layer snapshots are then
 * fed to the user-defined layers cache controller. The test checks that a plan snapshot without
 * the damper removes the damper's data while the duct keeps layers from both views. It also checks
 * that an empty section snapshot strips only the duct's section layer. Layers reads a view's layer
 * facades through a read connection and filters them before they are handed over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ModelsRepository.DataCache.Implementation's user-defined layers cache controller (project lifetime): each view's layers arrive as a full snapshot.
/// </summary>
public sealed class DataCacheImplementationPartBTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_instance_left_out_of_a_view_s_snapshot_loses_that_view_s_layer_only()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // These ids are written inside the transaction lambda and read after it, so they start as
        // default values.
        ViewId plan = default, section = default;
        ProductInstanceId duct = default, damper = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var room = access.NewProduct();
            duct = room.NewProductInstance(access.NewProduct()).Id;
            damper = room.NewProductInstance(access.NewProduct()).Id;
            var planView = room.NewView<IProductSpaceDwgView>();
            var sectionView = room.NewView<IProductSpaceDwgView>();
            plan = planView.Id;
            section = sectionView.Id;
            AddLayer(planView, duct, "Ducts");
            AddLayer(planView, damper, "Dampers");
            AddLayer(sectionView, duct, "Sections");
        }, TransactionDescription.AddingProduct));
        var controller = new Factory<IConcurrentProductInstanceUserDefinedLayersDataCacheController>().Create(project);
        var cache = new Factory<IConcurrentDataCache<ProductInstanceUserDefinedLayersData>>().Create(project);

        using (var read = repository.ReadConnection(false))
        {
            // The first two calls give full snapshots of each view; the third replaces the plan
            // view's snapshot with one that keeps only the duct's layer.
            controller.UpdateIfNeeded(plan, Layers(read, plan, _ => true));
            controller.UpdateIfNeeded(section, Layers(read, section, _ => true));
            controller.UpdateIfNeeded(plan, Layers(read, plan, layer => layer.ProductInstanceId == duct));
        }

        // The damper had a layer only in the plan view, so leaving it out of that view's new
        // snapshot leaves its entry with no data. The null-forgiving operator assumes the earlier
        // updates created the entry.
        Assert.False(cache.GetCacheEntryOrNull(damper.AsUntyped())!.TryGetData(out _));
        Assert.True(cache.GetCacheEntryOrNull(duct.AsUntyped())!.TryGetData(out var ductLayers));
        // The comparison is ordered, so the duct's layers must come back with the plan layer first
        // and the section layer second.
        Assert.Equal(new[] { (plan, "Ducts"), (section, "Sections") }, ductLayers.Layers.Select(layer => (layer.ViewId, layer.LayerName)));

        // An empty list is still a full snapshot for the section view: it carries no layers, so
        // the duct loses its section layer and keeps its plan layer.
        controller.UpdateIfNeeded(section, new List<IProductInstanceUserDefinedLayer>().ToReadOnly());

        Assert.True(cache.GetCacheEntryOrNull(duct.AsUntyped())!.TryGetData(out ductLayers));
        Assert.Equal(new[] { (plan, "Ducts") }, ductLayers.Layers.Select(layer => (layer.ViewId, layer.LayerName)));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Adds a layer family to the view and sets its instance and name through the editable facade;
    /// in this file it is called only inside the transaction.
    /// </summary>
    private static void AddLayer(IProductSpaceDwgView view, ProductInstanceId instance, string layerName) =>
        view.AddPredefinedFamily<IProductInstanceUserDefinedLayer>().EditableFacade()
            .SetProperty(layer => layer.ProductInstanceId, instance)
            .SetProperty(layer => layer.LayerName, layerName);

    /// <summary>
    /// Fails the test when the view cannot be found. ToList runs the filter while the read
    /// connection is still open, and the result is then wrapped as a read-only list.
    /// </summary>
    private static ReadOnlyList<IProductInstanceUserDefinedLayer> Layers(IRepositoryReadConnection read, ViewId viewId,
        Func<IProductInstanceUserDefinedLayer, bool> kept)
    {
        Assert.True(read.TryGetProductView(viewId, out var view));
        return view.GetPredefinedFacades<IProductInstanceUserDefinedLayer>().Where(kept).ToList().ToReadOnly();
    }
}
