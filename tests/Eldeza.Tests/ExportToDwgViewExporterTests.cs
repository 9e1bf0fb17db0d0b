/*
 * Checks three parts of the DWG view exporter, each built from the started application's container
 * or by hand. The first two tests start an application in a fresh temp folder and open a project
 * there; the third builds a bare CAD application with no project. The destination setter copies
 * layer settings and the line type scale from a view drawing, the layer provider picks an
 * instance's layer from a user-defined name or a graphic symbol, and the cloning controller reuses
 * a destination block before it would call its cloner.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CachelessDataCacheEntryBuilding;
using Eldeza.CadExportToDwg.Commands.ViewExporter;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The parts of Eldeza.CadExportToDwg.Commands's view exporter in the build (README): the destination drawing set up from the view's
/// drawing, the layers an exported instance is drawn on, and the cloning of the blocks a drawing refers to.
/// </summary>
public sealed class ExportToDwgViewExporterTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance of the class for each test, so each test gets its own folder,
    /// removed in Dispose.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_destination_set_up_from_a_view_drawing_takes_its_layers_over_those_of_the_same_name_and_gets_eldeza_s_layers()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var host = application.Host;
        var source = CadDatabase.Of(host.DocManager.Open("View1.dwg").DatabaseId);
        var destination = CadDatabase.Of(host.DocManager.Open("Export1.dwg").DatabaseId);
        // The source turns "Walls" off and makes "Ducts" unplottable, while the destination
        // already holds "WALLS" differing only in case, so the test shows the source's settings
        // win over a same-name layer.
        source.Get<DbLayerTable>(source.LayerTableId).Add(new DbLayerTableRecord("Walls") { IsOff = true });
        source.Get<DbLayerTable>(source.LayerTableId).Add(new DbLayerTableRecord("Ducts") { IsPlottable = false });
        destination.Get<DbLayerTable>(destination.LayerTableId).Add(new DbLayerTableRecord("WALLS"));
        // An empty view entry, so the scale compared below is the default that
        // GetDocumentScaleOrDefault falls back to.
        var view = CachelessDataCacheEntry.Empty<ISpaceDwgViewData>(new InstanceId(NewId()));

        new Factory<IConcurrentExportingDatabasePropertiesSetter>().Create(project)
            .SetUpDestinationDatabase(new CadDatabaseCookie(destination.Id), new CadDatabaseCookie(source.Id), host.OpenCadObjectService, view);

        // The dictionary ignores case, so "Walls" and "WALLS" are one key; ToDictionary throws on
        // a duplicate key, so this line also proves only one layer of that name is left.
        var layers = destination.Get<DbLayerTable>(destination.LayerTableId).GetTableRecords(true)
            .Select(id => destination.Get<DbLayerTableRecord>(id)).ToDictionary(layer => layer.Name, StringComparer.OrdinalIgnoreCase);
        Assert.True(layers["Walls"].IsOff);
        Assert.False(layers["Ducts"].IsPlottable);
        // The element layer name for a drawing that is not 2D must have been added to the
        // destination.
        Assert.Contains(new Factory<IConcurrentLayerNameProvider>().Create(project).GetLayerName(Layer.Element, false), layers.Keys);
        Assert.Equal((double)view.GetDocumentScaleOrDefault(), destination.LtScale);
    }

    [Fact]
    public async Task An_instance_takes_its_user_defined_layer_first_and_with_a_graphic_symbol_the_element_layer_only_in_a_2D_drawing()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var names = new Factory<IConcurrentLayerNameProvider>().Create(project);
        // Named has only a user-defined layer, symbolic only a graphic symbol, and both has a
        // layer and a symbol.
        ProductInstanceId named = new(NewId()), symbolic = new(NewId()), both = new(NewId());
        var provider = new ExportToDwgProductInstanceLayerProvider(names,
            new[] { named, both }.ToConstantDictionary(id => id, id => id.Equals(named) ? "Named" : "Both"), new[] { symbolic, both }.ToConstantSet());
        var viewId = new ViewId(NewId());

        // The user-defined layer is taken whether or not the drawing is 2D; for both it wins over
        // the symbol.
        Assert.True(provider.TryGetOverridenLayerName(named, viewId, is2DDocument: false, out var layer) && layer == "Named");
        Assert.True(provider.TryGetOverridenLayerName(both, viewId, is2DDocument: true, out layer) && layer == "Both");
        // With only a symbol, the 2D element layer is given in a 2D drawing and no override at all
        // otherwise.
        Assert.True(provider.TryGetOverridenLayerName(symbolic, viewId, is2DDocument: true, out layer) && layer == names.GetLayerName(Layer.Element, true));
        Assert.False(provider.TryGetOverridenLayerName(symbolic, viewId, is2DDocument: false, out _));
    }

    [Fact]
    public void A_block_of_the_destination_is_used_as_it_is_and_one_that_cannot_be_opened_gives_no_block_and_no_proxy()
    {
        // A bare CAD application: no StartedApplication, so this test never creates the data
        // folder.
        var host = new Prisarix.CadInterop.CadApplication();
        var database = CadDatabase.Of(host.DocManager.Open("Export1.dwg").DatabaseId);
        var blockId = database.Get<DbBlockTable>(database.BlockTableId).Add(new DbBlockTableRecord("Symbol"));
        var cloner = new RefusingCloner();
        var controller = new CadObjectCloningController(new CadDatabaseCookie(database.Id), cloner);

        // The block already lives in the destination, so the controller returns its own id with no
        // proxy and never calls the cloner.
        Assert.True(controller.TryCloneBlockTableRecordWithSameName(blockId, host.OpenCadObjectService, out var clonedId, out var proxyMet));
        Assert.Equal((blockId, false), (clonedId, proxyMet));
        // An id in a new database id that no opened document holds cannot be opened, so the result
        // is false, a null id, no proxy, and the cloner still has zero calls.
        Assert.False(controller.TryCloneBlockTableRecordWithSameName(new ObjectId(CadDatabaseId.New(), 5), host.OpenCadObjectService, out clonedId, out proxyMet));
        Assert.Equal((ObjectId.Null, false, 0), (clonedId, proxyMet, cloner.Calls));
    }

    public void Dispose()
    {
        // The existence check is needed because the block-cloning test starts no application and
        // leaves no folder.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Both parts are fresh random GUIDs, so ids never clash across tests.
    /// </summary>
    private static RepositoryObjectId NewId() => new(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()));

    /// <summary>
    /// Counts its calls and always fails, so a nonzero count shows the controller fell back to
    /// cloning.
    /// </summary>
    private sealed class RefusingCloner : IConcurrentBlockTableRecordsCloner
    {
        public int Calls { get; private set; }

        public bool TryClone(ObjectId sourceRecordId, CadDatabaseCookie sourceDatabase, string destinationRecordName, CadDatabaseCookie destinationDatabase,
            OpenCadObjectService openCadObjectService, BlocksWithProxyCloningStrategy blocksWithProxyCloningStrategy, out ObjectId destinationRecordId)
        {
            Calls++;
            destinationRecordId = ObjectId.Null;
            return false;
        }
    }
}
