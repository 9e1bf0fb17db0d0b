/*
 * Tests the platform services over the objects of a host database. They cover the model space
 * provider's filter, entity iteration in order, the layer names that skip erased layers, switching
 * to a locked document and back, refusing to open by name an object of the wrong type or a missing
 * one, and how a top-level pick reuses a preselection. Some tests build a bare host; the tests
 * that start the whole application share this instance's temporary data folder, which Dispose
 * deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Implementation.Reactors.ObjectReactors;
using Eldeza.CadPlatform.Reactors.ObjectReactors;
using Eldeza.CadPlatform.Services;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadPlatform's platform services over the objects of a database of the host stand-in, as the started application hands
/// them out. (Eldeza.CadPlatform's object reactors, as Eldeza.CadPlatform.Implementation's registrator registers them and their managers attach them: Eldeza.CadLayers.Reactors's layer
/// reactor in CadLayerModifiedReactorTests.)
/// </summary>
public sealed class CadPlatformObjectReactorTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so the Guid gives every test its own
    /// folder, and no test sees another's files.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public void Model_space_provider_follows_only_the_entities_of_model_space()
    {
        using var application = new StartedApplication(_dataFolder);
        var database = CadDatabase.Of(application.Host.DocManager.Open("entities.dwg").DatabaseId);
        var blockTable = database.Get<DbBlockTable>(database.BlockTableId);
        var inModelSpace = new CadDbEntity();
        // The entity goes into the record that SpaceRecordId names, which is the model space the
        // provider is expected to follow.
        database.Get<DbBlockTableRecord>(blockTable.SpaceRecordId()).AppendEntity(inModelSpace);
        // A named block with an entity of its own: that entity is in the database but outside
        // model space, so the provider must skip it.
        var block = new DbBlockTableRecord("Door");
        blockTable.Add(block);
        var inBlock = new CadDbEntity();
        block.AppendEntity(inBlock);
        var provider = new ObservableDbEntitiesInModelSpaceProvider<CadDbEntity>();
        // The outer factory is resolved in the application's lifetime, and the environment it
        // returns wraps a host environment; both provider calls below take this environment.
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        var cookie = new CadDatabaseReadonlyCookie(database.Id);
        var followed = new List<ObjectId>();

        // The callback only collects ids, so the assertion below checks both the count and the
        // identity of what was followed: exactly one id, the model space entity.
        provider.ForeachObjectAssumingSubscription(environment, cookie, (_, entity) => followed.Add(entity.Id));

        Assert.Equal(new[] { inModelSpace.Id }, followed);
        // Asked directly about the block's entity, the provider answers false, which matches the
        // entity being left out of the iteration.
        Assert.False(provider.IsObjectAssumingSubscription(environment, cookie, inBlock));
    }

    [Fact]
    public void Entities_of_a_block_open_one_by_one_as_the_iterator_moves()
    {
        var host = new Prisarix.CadInterop.CadApplication();
        var database = CadDatabase.Of(host.DocManager.Open("iterate.dwg").DatabaseId);
        var modelSpace = database.Get<DbBlockTableRecord>(database.Get<DbBlockTable>(database.BlockTableId).SpaceRecordId());
        var first = new CadDbEntity();
        var second = new CadDbEntity();
        modelSpace.AppendEntity(first);
        modelSpace.AppendEntity(second);
        var opened = new List<ICadDbEntity>();

        // The sequence is disposable and is held for the whole test; the entities are expected in
        // the order they were appended, first then second.
        using var entities = host.OpenCadObjectService.OpenEntitiesOrThrow(modelSpace);
        foreach (var entity in entities)
        {
            // Each entity's cookie is disposed at the end of its loop pass, before the iterator
            // moves on to the next entity.
            using var cookie = entity.ToCookie();
            opened.Add(entity);
        }

        Assert.Equal(new ICadDbEntity[] { first, second }, opened);
    }

    [Fact]
    public void Available_layer_names_list_the_layers_that_are_not_erased()
    {
        var host = new Prisarix.CadInterop.CadApplication();
        var document = host.DocManager.Open("layers.dwg");
        var database = CadDatabase.Of(document.DatabaseId);
        var layerTable = database.Get<DbLayerTable>(database.LayerTableId);
        layerTable.Add(new DbLayerTableRecord("Walls"));
        var erasedId = layerTable.Add(new DbLayerTableRecord("Old"));
        // Erasing needs the record open for writing; TryOpen is asserted true, so erased is not
        // null on the next line.
        Assert.True(host.OpenCadObjectService.TryOpen(erasedId, OpenMode.ForWrite, out DbLayerTableRecord? erased));
        erased.Erase();
        // The record is closed after the erase, so it is no longer open when the layer names are
        // read.
        erased.Close();

        // "0" is expected although the test never adds it, because the layer table of a newly
        // opened document already holds it; "Old" is left out because it was erased.
        Assert.Equal(new[] { "0", "Walls" }, document.Database.GetAvailableLayersNames(host.OpenCadObjectService).AsEnumerable());
    }

    [Fact]
    public void Locked_current_document_is_current_and_locked_until_the_cookie_is_disposed()
    {
        using var application = new StartedApplication(_dataFolder);
        // The locked-document switcher is resolved in the application's lifetime and drives the
        // host's own switcher, which is passed to it below.
        var lockedDocumentSwitcher = new Factory<ICurrentLockedDocumentSwitcher>().Create(application.Lifetime);
        var switcher = application.Host.CurrentDocumentSwitcher;
        var first = application.Host.DocManager.Open("first.dwg");
        var second = application.Host.DocManager.Open("second.dwg");
        // The outer scope makes first current, so the test can check that the inner scope restores
        // it.
        using (switcher.WorkWith(first))
        {
            // The inner scope makes second current and locks it; disposing the scope is expected
            // to undo both.
            using (lockedDocumentSwitcher.WorkWithAndLock(switcher, second))
            {
                Assert.Same(second, switcher.Current);
                Assert.Equal(1, second.LockCount);
            }

            // After the inner scope ends, first is current again and second's lock count is back
            // from 1 to 0.
            Assert.Same(first, switcher.Current);
            Assert.Equal(0, second.LockCount);
        }
    }

    [Fact]
    public void Object_by_name_of_another_type_or_missing_is_not_opened()
    {
        var host = new Prisarix.CadInterop.CadApplication();
        var database = CadDatabase.Of(host.DocManager.Open("dictionary.dwg").DatabaseId);
        // The "Settings" entry is a dictionary, so asking for it as a layer record below must
        // fail.
        database.Get<DbDictionary>(database.NamedObjectsDictionaryId).SetAt("Settings", new DbDictionary());
        var service = host.OpenCadObjectService;
        using var dictionary = service.OpenDictionaryOrThrow(new CadDatabaseReadonlyCookie(database.Id), OpenMode.ForRead);

        // The name exists, but the object under it has another type, so the open fails.
        Assert.False(service.TryOpenObjectByName("Settings", dictionary.Object, OpenMode.ForWrite, out IDbLayerTableRecord? _));
        // Here the type and the read mode would fit, but no entry has the name, so the open also
        // fails.
        Assert.False(service.TryOpenObjectByName("Missing", dictionary.Object, OpenMode.ForRead, out IDbDictionary? _));
    }

    [Fact]
    public void Top_level_pick_reuses_only_a_preselection_without_subentities()
    {
        var selection = new SelectionSetManagerCookie();
        // These are bare ids, handles 1 and 2 in one new database; no objects stand behind them,
        // and the selection logic sees only the ids.
        var preselected = new ObjectId(CadDatabaseId.New(), 1);
        var picked = new ObjectId(preselected.DatabaseId, 2);
        // The preselection holds one item with a subentity path through picked; Answer then
        // supplies the set that a prompt will receive.
        selection.SetSelectionSet(new SelectionSet([new SelectionItem(preselected, [new FullSubentityPath([picked])])]));
        selection.Answer(new SelectionSet([new SelectionItem(picked, [])]));

        // The preselection has subentities, so it is not reused: the prompt runs and returns the
        // answered id, picked.
        Assert.True(selection.TrySelectOneTopLevelEntityIfNotSelected("Pick", out var id));
        Assert.Equal(picked, id);
        // Now the preselected item has no subentity paths, so it is taken as it is and the same
        // call returns preselected.
        selection.SetSelectionSet(new SelectionSet([new SelectionItem(preselected, [])]));
        Assert.True(selection.TrySelectOneTopLevelEntityIfNotSelected("Pick", out id));
        Assert.Equal(preselected, id);
    }

    public void Dispose()
    {
        // Tests that only build a bare host never create the folder, so the delete runs only when
        // the folder exists.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
