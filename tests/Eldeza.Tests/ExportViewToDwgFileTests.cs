/*
 * Tests exporting a product view to a new DWG drawing through the host's command table, cloning
 * blocks between two drawings, and fitting an arc through three points. The export test builds the
 * model in one repository transaction, pushes the view id as menu command parameters, then invokes
 * the command by group and name and reads the new drawing's database. The cloning tests build
 * blocks with NewBlock in a source drawing, clone them into a second drawing, and check what the
 * destination holds afterwards. Only the export test starts an application, so only it creates the
 * data folder that Dispose removes.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadExportToDwg.Commands;
using Eldeza.CadExportToDwg.Commands.WorldDraw;
using Eldeza.CadViewDocuments;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Eldeza.ViewDocuments;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// A product view exported to a DWG drawing on the host stand-in, by Eldeza.CadExportToDwg.Commands's export command run from the
/// host's command table; then Eldeza.CadViewDocuments's block table records cloner the export clones the drawing's blocks with, and the
/// arc through three points the exported geometry draws.
/// </summary>
public sealed class ExportViewToDwgFileTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder; the "N" format
    /// gives 32 hex digits with no dashes.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_export_command_from_the_host_s_command_table_draws_the_view_s_product_into_a_new_drawing()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Set inside the transaction lambda, so it holds the new view's id only after
        // TryExecuteTransaction has run the lambda and returned true.
        ViewId viewId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            var view = product.NewView<IProductSpaceDwgView>();
            // The three predefined families give the view its path, its DWG parameters with the
            // file name View1.dwg, and its space DWG parameters; the middle one is added through
            // the IProductView cast.
            view.AddPredefinedFamilyOrThrow<IViewPath>();
            ((IProductView)view).AddPredefinedFamilyOrThrow<IDwgViewParameters>().EditableFacade().SetProperty(p => p.DwgFileName, "View1.dwg");
            view.AddPredefinedFamilyOrThrow<ISpaceDwgViewParameters>();
            viewId = view.Id;
            // A second product carries the level and space graphic model families, and an instance
            // of it placed in the viewed product gives the view content to export.
            var level = access.NewProduct();
            level.AddFamilyOrThrow<ILevel>();
            level.AddFamilyOrThrow<ISpaceGraphicModel>();
            // The instance's transformation moves it 2 m along X and 3 m along Y with the axes
            // unchanged.
            product.NewProductInstance(level).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty(m => m.Transformation,
                new TransformationMatrix(new Position3D(Meter.FromMeter(2), Meter.FromMeter(3), Meter.FromMeter(0)), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
        }, TransactionDescription.AddingProduct));
        var host = application.Host;
        // The command is invoked against this open drawing, and the test later checks that the
        // active document is a different one.
        var drawing = host.DocManager.Open("Drawing0.dwg");
        // Invoke passes only the environment and the drawing, so the view id reaches the command
        // through parameters pushed on the application-lifetime manager beforehand; the second
        // argument is left null.
        new Factory<IConcurrentMenuCommandParametersManager>().Create(application.Lifetime).PushParameters(new ExportToDwgMenuCommandParameters(viewId, null!));

        host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_EXPORT_PRODUCT_VIEW_TO_DWG", host.CreateEnvironment(), drawing);

        // Comparing with drawing shows the result went into a newly opened, now active document
        // rather than into Drawing0.dwg.
        var exported = host.DocManager.ActiveDocument();
        Assert.NotNull(exported);
        Assert.NotEqual(drawing, exported);
        // Entities are read from the block table's space record, iterated as object ids, opened as
        // CadDbObject, and only 3D polylines are kept.
        var database = CadDatabase.Of(exported.DatabaseId);
        var polylines = database.Get<DbBlockTableRecord>(database.Get<DbBlockTable>(database.BlockTableId).SpaceRecordId()).NewIterator()
            .Select(id => database.Get<CadDbObject>(id)).OfType<IDb3DPolyline>().ToArray();
        // Exactly two polylines are expected, and each must have more than one vertex, so none is
        // a bare point.
        Assert.Equal(2, polylines.Length);
        Assert.All(polylines, polyline => Assert.True(polyline.Vertices.Count > 1));
    }

    [Fact]
    public void A_block_is_cloned_with_its_entities_under_the_name_and_a_block_of_that_name_is_used_as_it_is()
    {
        // A bare CadApplication is used rather than a started application, so no project or data
        // folder is involved.
        var host = new Prisarix.CadInterop.CadApplication();
        var (source, destination) = (host.DocManager.Open("Symbol.dwg").Database, host.DocManager.Open("Export1.dwg").Database);
        var blockId = NewBlock(host, source, "Symbol", new CadPoint3D(0, 0, 0), new CadPoint3D(1, 2, 0));
        var cloner = new ConcurrentBlockTableRecordsCloner();

        // The destination name differs from the source block's name "Symbol"; the second call with
        // the same name must return true and the same id, so an existing block of that name is
        // reused rather than cloned again.
        Assert.True(cloner.TryClone(blockId, source, "EldezaSymbol", destination, host.OpenCadObjectService, BlocksWithProxyCloningStrategy.DontCloneAnyBlock, out var clonedId));
        Assert.True(cloner.TryClone(blockId, source, "EldezaSymbol", destination, host.OpenCadObjectService, BlocksWithProxyCloningStrategy.DontCloneAnyBlock, out var againId));

        var destinationDatabase = CadDatabase.Of(destination.Id);
        // The clone must hold exactly one entity, the line, with the source's points (0,0,0) and
        // (1,2,0) unchanged.
        var line = Assert.IsAssignableFrom<IDbLine>(destinationDatabase.Get<CadDbObject>(Assert.Single(destinationDatabase.Get<DbBlockTableRecord>(clonedId).NewIterator())));
        Assert.Equal((new CadPoint3D(0, 0, 0), new CadPoint3D(1, 2, 0)), (line.StartPoint, line.EndPoint));
        Assert.Equal(clonedId, againId);
        Assert.Equal("EldezaSymbol", destinationDatabase.Get<DbBlockTableRecord>(clonedId).Name);
    }

    [Fact]
    public void A_block_holding_a_proxy_is_not_cloned_and_a_nested_one_is_left_out_or_refuses_the_whole_block_as_the_strategy_says()
    {
        var host = new Prisarix.CadInterop.CadApplication();
        var (source, destination) = (host.DocManager.Open("Symbol.dwg").Database, host.DocManager.Open("Export1.dwg").Database);
        // WithProxy holds a line and, added next, a Proxy entity; Outer holds a line and a
        // reference to WithProxy, so the proxy sits one level down inside Outer.
        var withProxyId = NewBlock(host, source, "WithProxy", new CadPoint3D(0, 0, 0), new CadPoint3D(1, 0, 0));
        CadDatabase.Of(source.Id).Get<DbBlockTableRecord>(withProxyId).AppendEntity(new Proxy());
        var outerId = NewBlock(host, source, "Outer", new CadPoint3D(0, 0, 0), new CadPoint3D(0, 1, 0));
        Assert.True(host.OpenCadObjectService.TryOpen(outerId, OpenMode.ForWrite, out IDbBlockTableRecord? outer));
        // An identity matrix at the origin, so the reference adds no transformation; the reference
        // is appended and closed before Outer itself is closed.
        CadPrimitivesFactory.CreateBlockReference(outer.NewEntry<IDbBlockReference>(), withProxyId, new CadMatrix3D(CadPoint3D.Zero, CadVector3D.XAxis, CadVector3D.YAxis, CadVector3D.ZAxis)).Append().Close();
        outer.Close();
        var cloner = new ConcurrentBlockTableRecordsCloner();

        // A block that holds a proxy directly is refused even under DontCloneNestedBlocks, and the
        // out id is null.
        Assert.False(cloner.TryClone(withProxyId, source, "WithProxy", destination, host.OpenCadObjectService, BlocksWithProxyCloningStrategy.DontCloneNestedBlocks, out var id));
        Assert.True(id.IsNull);
        // Under DontCloneAnyBlock, a proxy in a nested block refuses the whole outer block.
        Assert.False(cloner.TryClone(outerId, source, "Outer", destination, host.OpenCadObjectService, BlocksWithProxyCloningStrategy.DontCloneAnyBlock, out id));
        Assert.True(id.IsNull);
        // Under DontCloneNestedBlocks the outer block is cloned but its reference to WithProxy is
        // left out, so the line is its single entity.
        Assert.True(cloner.TryClone(outerId, source, "Outer", destination, host.OpenCadObjectService, BlocksWithProxyCloningStrategy.DontCloneNestedBlocks, out id));
        var destinationDatabase = CadDatabase.Of(destination.Id);
        Assert.IsAssignableFrom<IDbLine>(destinationDatabase.Get<CadDbObject>(Assert.Single(destinationDatabase.Get<DbBlockTableRecord>(id).NewIterator())));
        // Refused again because WithProxy holds a proxy, yet the name Outer already exists in the
        // destination, so the out id is the earlier clone's id even though the call returns false.
        Assert.False(cloner.TryClone(withProxyId, source, "Outer", destination, host.OpenCadObjectService, BlocksWithProxyCloningStrategy.DontCloneNestedBlocks, out var keptId));
        Assert.Equal(id, keptId);
    }

    [Fact]
    public void The_arc_through_three_points_runs_from_the_first_through_the_second_and_points_on_a_line_give_none()
    {
        // Points in the XY plane, given in meters.
        static Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));

        // Through (1,0), (0,1) and (-1,0) the circle is the unit circle at the origin; the arc
        // passes through the middle point, so it covers the upper half and spans π.
        Assert.True(GeometryUtils.TryFindArcParameters(At(1, 0), At(0, 1), At(-1, 0), out var arc));
        Assert.Equal(0, Meter.ValueInMeter(arc.Center.DistanceTo(At(0, 0)).Meter), 9);
        Assert.Equal(1, Meter.ValueInMeter(arc.Radius.Meter), 9);
        Assert.Equal(Math.PI, (arc.EndAngle - arc.StartAngle).Radians, 9);
        // With the ends swapped and the middle point at (0,-1), the arc covers the lower half and
        // the end angle minus the start angle is still π.
        Assert.True(GeometryUtils.TryFindArcParameters(At(-1, 0), At(0, -1), At(1, 0), out arc));
        Assert.Equal(Math.PI, (arc.EndAngle - arc.StartAngle).Radians, 9);
        // Collinear points define no circle, so the method returns false.
        Assert.False(GeometryUtils.TryFindArcParameters(At(0, 0), At(1, 1), At(2, 2), out _));
    }

    public void Dispose()
    {
        // Only the export test creates the folder, through the started application; the other
        // tests leave nothing to delete.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// A block of the name in the database, holding a line between the points.
    /// </summary>
    private static ObjectId NewBlock(Prisarix.CadInterop.CadApplication host, CadDatabaseCookie database, string name, CadPoint3D start, CadPoint3D end)
    {
        // Adds a new record to the database's block table, opens it for write to append the line,
        // and closes both the line and the block before returning the id.
        var blockId = CadDatabase.Of(database.Id).Get<DbBlockTable>(CadDatabase.Of(database.Id).BlockTableId).Add(new DbBlockTableRecord(name));
        Assert.True(host.OpenCadObjectService.TryOpen(blockId, OpenMode.ForWrite, out IDbBlockTableRecord? block));
        CadPrimitivesFactory.CreateLine(block.NewEntry<IDbLine>(), start, end).Append().Close();
        block.Close();
        return blockId;
    }

    /// <summary>
    /// A minimal entity marked IDbProxyEntity, enough for the cloner to treat a block holding it as
    /// holding a proxy.
    /// </summary>
    private sealed class Proxy : CadDbEntity, IDbProxyEntity;
}
