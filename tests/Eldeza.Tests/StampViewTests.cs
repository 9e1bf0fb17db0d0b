/*
 * Checks stamp parts against a real opened project and a template drawing saved beforehand into
 * the application's document templates folder. A transaction creates a documentation set with a
 * sheet view that carries the main set sheet and stamp families. The sheet's drawing is then
 * opened, and the stamp parts provider prepares the A4 portrait parts twice through a controller
 * over that drawing. The test checks the frame block's name and reuse, the markers inside it, the
 * inner frame computed from them, and that a format missing from the template fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadViewEntities;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadViewDocuments's stamp parts: a stamp's frame block cloned into the view's drawing from the stamp template drawing in the
/// application's document templates, and the stamp's inner frame read from the frame's table markers (attribute
/// definitions on the host).
/// </summary>
public sealed class StampViewTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_stamp_s_frame_is_cloned_from_the_template_drawing_into_the_view_s_drawing_and_its_inner_frame_read_from_its_markers()
    {
        using var application = new StartedApplication(_dataFolder);
        // The template is saved before the project is opened and before any parts are prepared.
        SaveTemplateDrawing(application);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        InstanceId stampId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // The set product gets the documentation set family and a space view named Sheet1; the
            // main set sheet and stamp families are added to the view itself.
            var set = access.NewNamedProduct("Set", null);
            set.AddFamilyOrThrow<IDocumentationSet>();
            var view = ViewEntitiesPasteTests.NewSpaceView(set, "Sheet1");
            viewId = view.Id;
            ((IProductView)view).AddPredefinedFamilyOrThrow<IMainSetSheet>();
            // The stamp family's id is kept untyped, which is the form the provider and the block
            // name generator take.
            stampId = ((IProductView)view).AddPredefinedFamily<IStamp>().Id.AsUntyped();
        }, TransactionDescription.AddingProduct));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(project).Create(application.Host.CreateEnvironment());
        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "Sheet1.dwg", false), out var document));
        // The controller works on the opened sheet drawing's database, so the frame block is
        // cloned into that drawing.
        var controller = new CadController(environment, new DrawingConverters(document.Database));
        var provider = new Factory<IConcurrentStampPartsProvider>().Create(project);

        // The table requests are empty, so only the frame is prepared.
        Assert.True(provider.TryPrepareParts(controller, stampId, StampFrameFormat.A4Portrait, ConstantList<StampTableRequest>.Empty, out var parts));
        Assert.True(provider.TryPrepareParts(controller, stampId, StampFrameFormat.A4Portrait, ConstantList<StampTableRequest>.Empty, out var again));

        // The frame is cloned once into the opened sheet view's drawing under the stamp's own name and found again; it keeps the template's markers.
        var database = CadDatabase.Of(document.Database.Id);
        // The expected block is looked up by the name generated from both the stamp id and the
        // format.
        Assert.Equal(database.Get<DbBlockTable>(database.BlockTableId).GetAt(StampBlockNameGenerator.GenerateFrameBlockName(stampId, StampFrameFormat.A4Portrait), false), parts.FrameBlockId);
        Assert.Equal(parts.FrameBlockId, again.FrameBlockId);
        Assert.True(environment.OpenCadObjectService.TryOpen(parts.FrameBlockId, OpenMode.ForRead, out IDbBlockTableRecord? frame));
        using (frame.ToCookie())
        {
            // Both sides are sorted, so the order in which the markers are read does not matter.
            Assert.Equal(new[] { StampTableKind.Inventory.FrameMarkerTag, "MAIN_STAMP", StampTableKind.PageNumbering.FrameMarkerTag }.Order(),
                StampFrameMarkers.Read(environment.OpenCadObjectService, frame).Keys.Order());
        }

        // The inner frame runs from the inventory marker's X and the page numbering marker's Y to the main stamp marker.
        Assert.True(provider.TryGetInnerFrame(controller, StampFrameFormat.A4Portrait, out var innerFrame));
        // Worked example from the template: the inventory marker at (20, 5) gives X 20, the page
        // numbering marker at (205, 292) gives Y 292, and the main stamp marker at (205, 5) gives
        // the opposite corner.
        Assert.Equal(new StampInnerFrame(new CadPoint3D(20, 292, 0), new CadPoint3D(205, 5, 0)), innerFrame);
        // The template holds only an A4 portrait block, so the A3 landscape parts cannot be
        // prepared.
        Assert.False(provider.TryPrepareParts(controller, stampId, StampFrameFormat.A3Landscape, ConstantList<StampTableRequest>.Empty, out _));
        Assert.True(application.Host.DocManager.Close(document));
    }

    /// <summary>
    /// The stamp template drawing the stamp parts provider reads: an A4 portrait frame block, its outline and its three
    /// table markers.
    /// </summary>
    private void SaveTemplateDrawing(StartedApplication application)
    {
        // The templates folder lies under the local data folder of an application information
        // built over the test's data folder.
        var templates = Path.Combine(new Eldeza.Application.ApplicationInformation(_dataFolder).LocalAppDataFolder, "DocumentTemplates");
        Directory.CreateDirectory(templates);
        // An empty database from the host, wrapped in a cookie whose id gives the database view
        // used to add the block.
        var template = new CadDatabaseCookie(application.Host.DocManager.CreateEmptyDatabase());
        var database = CadDatabase.Of(template.Id);
        // The block record takes the template block name of the A4 portrait format.
        var blockId = database.Get<DbBlockTable>(database.BlockTableId).Add(new DbBlockTableRecord(StampFrameFormat.A4Portrait.ToTemplateBlockName()));
        Assert.True(application.Host.OpenCadObjectService.TryOpen(blockId, OpenMode.ForWrite, out IDbBlockTableRecord? block));
        // A diagonal line from (0, 0) to (210, 297) spans the 210 by 297 A4 portrait size.
        Prisarix.CadInterop.Objects.CadPrimitivesFactory.CreateLine(block.NewEntry<IDbLine>(), new CadPoint3D(0, 0, 0), new CadPoint3D(210, 297, 0)).Append().Close();
        // Three attribute definitions, tagged as the main stamp, inventory and page numbering
        // markers, are placed at the points the inner frame check expects.
        Prisarix.CadInterop.Objects.CadPrimitivesFactory.CreateAttributeDefinition(block.NewEntry<IDbAttributeDefinition>(), "MAIN_STAMP", new CadPoint3D(205, 5, 0), 0).Append().Close();
        Prisarix.CadInterop.Objects.CadPrimitivesFactory.CreateAttributeDefinition(block.NewEntry<IDbAttributeDefinition>(), StampTableKind.Inventory.FrameMarkerTag, new CadPoint3D(20, 5, 0), 0).Append().Close();
        Prisarix.CadInterop.Objects.CadPrimitivesFactory.CreateAttributeDefinition(block.NewEntry<IDbAttributeDefinition>(), StampTableKind.PageNumbering.FrameMarkerTag, new CadPoint3D(205, 292, 0), 0).Append().Close();
        // The block is closed before the database is saved.
        block.Close();
        template.SaveAs(Path.Combine(templates, "Форматы.dwg"));
        // The host releases the template database once it has been saved.
        application.Host.DocManager.ReleaseDatabase(template);
    }

    public void Dispose()
    {
        // Only an existing folder is deleted.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
