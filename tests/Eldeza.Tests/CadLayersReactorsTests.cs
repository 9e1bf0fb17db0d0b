/*
 * One test calls the project's user-defined layer references updater directly. It stores a view
 * whose instance is assigned to "Walls", reports a rename from "WALLS" to "Ducts", and waits until
 * the view's single assignment reads "Ducts". The old name differs from the stored one only in
 * letter case, and the assignment still follows. LayerNames, also used by the layer reactor tests,
 * lists a view's assigned layer names in the order the facades come.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Eldeza.CadLayers.Reactors;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadLayers.Reactors's layer reactors: a CAD layer renamed and the repository's layer assignment of the view following it.
/// </summary>
public sealed class CadLayersReactorsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Instances_on_a_renamed_layer_follow_it_in_the_repository()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var room = access.NewProduct();
            var instance = room.NewProductInstance(access.NewProduct());
            var view = room.NewView<IProductSpaceDwgView>();
            viewId = view.Id;
            view.AddPredefinedFamily<IProductInstanceUserDefinedLayer>().EditableFacade()
                .SetProperty(layer => layer.ProductInstanceId, instance.Id)
                .SetProperty(layer => layer.LayerName, "Walls");
        }, TransactionDescription.AddingProduct));

        // Runs the update on a pool thread. WaitAsync throws a TimeoutException after 30 seconds,
        // so a stuck update fails the test.
        await Task.Run(() => new Factory<IConcurrentUserDefinedLayerReferencesUpdater>().Create(project).UpdateReferencesOnRenamedLayer(viewId, "WALLS", "Ducts")).WaitAsync(TimeSpan.FromSeconds(30));

        // The pattern ["Ducts"] requires exactly one assignment, carrying the new name.
        await Poll.Whether(() => LayerNames(repository, viewId) is ["Ducts"]);

        Assert.Equal(new[] { "Ducts" }, LayerNames(repository, viewId));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Fails the test if the view cannot be read. An empty list means the view has no user-defined
    /// layer assignments.
    /// </summary>
    internal static List<string> LayerNames(IConcurrentRepository repository, ViewId viewId)
    {
        var names = new List<string>();
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProductView(viewId, out var view));
        foreach (var layer in view.GetPredefinedFacades<IProductInstanceUserDefinedLayer>())
        {
            names.Add(layer.LayerName);
        }

        return names;
    }
}
