/*
 * Tests the project's layer reactor manager attached to the layers of a document's database. In
 * the first test the drawing is opened without any view document. Renames that differ only in
 * letter case and transparency changes pass through, while a real rename or a freeze throws when
 * the view document is looked up. The second test stores a view whose instance is assigned to
 * "Walls", opens that view's drawing through the project's executor, and attaches the document. It
 * then renames the drawing's layer and polls until the repository assignment follows. Change edits
 * a layer record opened for write, and the reactor's reaction surfaces within that call, as the
 * throwing assertions show.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Implementation.Reactors.ObjectReactors;
using Eldeza.CadPlatform.Reactors.ObjectReactors;
using Eldeza.CadViewDocuments;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using CadApplication = Prisarix.CadInterop.CadApplication;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadLayers.Reactors's layer modified reactor (project lifetime) as Eldeza.CadPlatform.Implementation's registrator registers it and the project's layer manager attaches
/// it to the layers of a document's database on the host stand-in.
/// </summary>
public sealed class CadLayerModifiedReactorTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Only_a_rename_beyond_letter_case_or_a_visibility_change_asks_for_the_layers_view_document()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var host = application.Host;
        var database = CadDatabase.Of(host.DocManager.Open("layers.dwg").DatabaseId);
        var layerId = database.Get<DbLayerTable>(database.LayerTableId).Add(new DbLayerTableRecord("Walls"));
        // Of the project's database-scoped reactor managers, exactly one handles layer table
        // records; Single fails the test if there are none or several.
        var manager = new Factory<IReadOnlyList<IConcurrentDatabaseScopedDbObjectReactorManager>>().Create(project)
            .OfType<ConcurrentDatabaseScopedCadDbObjectReactorManager<IDbLayerTableRecord, ObservableLayerTableRecordsProvider>>().Single();
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(project).Create(host.CreateEnvironment());
        // The same read-only cookie identifies the database to both the add call and the remove
        // call.
        var cookie = new CadDatabaseReadonlyCookie(database.Id);

        manager.AddReactorForObjectsInDatabase(environment, cookie);
        try
        {
            // "Walls" to "WALLS" differs only in letter case, so this rename passes without an
            // exception, as does the transparency change after it.
            Change(host, layerId, layer => layer.Name = "WALLS");
            Change(host, layerId, layer => layer.Transparency = new Transparency(128));

            // No view document holds this database, so a change the drawing must follow is refused at its look-up.
            Assert.Contains("Document not found", Assert.Throws<InvalidOperationException>(() => Change(host, layerId, layer => layer.Name = "Ducts")).Message);
            Assert.Contains("Document not found", Assert.Throws<InvalidOperationException>(() => Change(host, layerId, layer => layer.IsFrozen = true)).Message);
        }
        finally
        {
            // Removal sits in finally so that a failed assertion still detaches the reactor from
            // the database.
            manager.RemoveReactorForObjectsInDatabase(environment, cookie);
        }
    }

    [Fact]
    public async Task A_layer_renamed_in_a_view_s_drawing_carries_the_view_s_layer_assignment_in_the_repository()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var host = application.Host;
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Captured inside the transaction lambda so the view can be opened and read after the
        // transaction.
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var room = access.NewProduct();
            var instance = room.NewProductInstance(access.NewProduct());
            var view = room.NewView<IProductSpaceDwgView>();
            viewId = view.Id;
            // The repository assigns the instance to the layer "Walls" in this view, the name the
            // drawing's layer starts with.
            view.AddPredefinedFamily<IProductInstanceUserDefinedLayer>().EditableFacade()
                .SetProperty(layer => layer.ProductInstanceId, instance.Id)
                .SetProperty(layer => layer.LayerName, "Walls");
        }, TransactionDescription.AddingProduct));
        // The project's executor activates, opens or creates the view's drawing and returns its
        // document.
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "View1.dwg", false), out var document));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(project).Create(host.CreateEnvironment());
        var database = CadDatabase.Of(document.Database.Id);
        // The drawing's layer is given the same name the repository holds, so the rename can be
        // matched to the assignment.
        var layerId = database.Get<DbLayerTable>(database.LayerTableId).Add(new DbLayerTableRecord("Walls"));

        // The attach hands the drawing's layers to the project's layer reactor.
        new Factory<IConcurrentDwgDocumentAttacher>().Create(project).AttachToDocumentOrThrow(environment, document, viewId);
        // The rename runs on another task with a 30-second bound, so if it never finishes the test
        // fails instead of hanging.
        Assert.True(Task.Run(() => Change(host, layerId, layer => layer.Name = "Ducts")).Wait(TimeSpan.FromSeconds(30)));

        await Poll.Whether(() => CadLayersReactorsTests.LayerNames(repository, viewId) is ["Ducts"]);

        // Checked again after the wait, so the failure shows the names actually found.
        Assert.Equal(new[] { "Ducts" }, CadLayersReactorsTests.LayerNames(repository, viewId));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Opens the layer for write through the host's object service, failing the test if it cannot.
    /// It applies the edit and closes the record.
    /// </summary>
    private static void Change(CadApplication host, ObjectId layerId, Action<DbLayerTableRecord> change)
    {
        Assert.True(host.OpenCadObjectService.TryOpen(layerId, OpenMode.ForWrite, out DbLayerTableRecord? layer));
        change(layer);
        layer.Close();
    }
}
