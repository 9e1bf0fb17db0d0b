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
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Database;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// 164's stamp job: a stamp placed on a sheet view is drawn in the view opened on the host (199's stamp data over 219's
/// caches, 164's stamp representation), its frame cloned from the stamp template drawing with the frame's table markers.
/// </summary>
public sealed class StampViewTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_stamp_on_a_sheet_view_is_drawn_in_the_opened_view_as_the_frame_cloned_from_the_template_drawing()
    {
        using var application = new StartedApplication(_dataFolder);
        SaveTemplateDrawing(application);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var placement = new TransformationMatrix(new Position3D(Meter.FromMeter(2), Meter.FromMeter(3), Meter.FromMeter(0)), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
        ViewId viewId = default;
        FamilyId stampId = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var set = access.NewNamedProduct("Set", null);
            set.AddFamilyOrThrow<IDocumentationSet>();
            var view = ViewEntitiesPasteTests.NewSpaceView(set, "Sheet1");
            viewId = view.Id;
            ((IProductView)view).AddPredefinedFamilyOrThrow<IMainSetSheet>();
            var stamp = ((IProductView)view).AddPredefinedFamily<IStamp>();
            stampId = stamp.Id;
            stamp.EditableFacade().SetProperty(s => s.Transformation, placement);
        }, TransactionDescription.AddingProduct));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());

        Assert.True(new Factory<IConcurrentOpenDwgExecutor>().Create(project).TryActivateOrOpenOrCreateDwg(application.Host.DocManager,
            new ViewDwgDocumentDescriptor(viewId, "Sheet1.dwg", false), out var document));
        var drawn = new List<string>();
        for (var i = 0; i < 400 && !drawn.Contains("Block"); i++)
        {
            Thread.Sleep(50);
            application.Host.ContextExecutor.RunPending();
            drawn.Clear();
            using var blockTable = environment.OpenCadObjectService.OpenBlockTableOrThrow(document.Database);
            using var modelSpace = environment.OpenCadObjectService.OpenModelSpaceOrThrow(blockTable.Object);
            foreach (var id in modelSpace.Object.NewIterator().ToArray())
            {
                var draw = new RecordingWorldDraw();
                Assert.True(environment.OpenCadObjectService.TryOpen(id, OpenMode.ForRead, out SpaceRigidViewEntity? entity));
                using (entity.ToCookie())
                {
                    entity.WorldDraw(draw);
                }

                drawn.AddRange(draw.Primitives.Select(p => p.Kind));
            }
        }

        // The frame block drawn is the template's, cloned into the view's drawing under the stamp's own name.
        Assert.Contains("Block", drawn);
        var database = CadDatabase.Of(document.Database.Id);
        var frameName = StampBlockNameGenerator.GenerateFrameBlockName(stampId.AsUntyped(), StampFrameFormat.A4Portrait);
        var frame = database.Get<DbBlockTableRecord>(database.Get<DbBlockTable>(database.BlockTableId).GetAt(frameName, false));
        Assert.True(environment.OpenCadObjectService.TryOpen(frame.Id, OpenMode.ForRead, out IDbBlockTableRecord? frameBlock));
        using (frameBlock.ToCookie())
        {
            Assert.Equal(new CadPoint3D(205, 5, 0), StampFrameMarkers.Read(environment.OpenCadObjectService, frameBlock)["MAIN_STAMP"].Position);
        }

        Assert.True(application.Host.DocManager.Close(document));
    }

    /// <summary>
    /// The stamp template drawing the stamp parts provider reads: an A4 portrait frame block, its outline and its main
    /// stamp marker.
    /// </summary>
    private void SaveTemplateDrawing(StartedApplication application)
    {
        var templates = Path.Combine(new Eldeza.Application.ApplicationInformation(_dataFolder).LocalAppDataFolder, "DocumentTemplates");
        Directory.CreateDirectory(templates);
        var template = new CadDatabaseCookie(application.Host.DocManager.CreateEmptyDatabase());
        var database = CadDatabase.Of(template.Id);
        var blockId = database.Get<DbBlockTable>(database.BlockTableId).Add(new DbBlockTableRecord(StampFrameFormat.A4Portrait.ToTemplateBlockName()));
        Assert.True(application.Host.OpenCadObjectService.TryOpen(blockId, OpenMode.ForWrite, out IDbBlockTableRecord? block));
        CadPrimitivesFactory.CreateLine(block.NewEntry<IDbLine>(), new CadPoint3D(0, 0, 0), new CadPoint3D(210, 297, 0)).Append().Close();
        CadPrimitivesFactory.CreateAttributeDefinition(block.NewEntry<IDbAttributeDefinition>(), "MAIN_STAMP", new CadPoint3D(205, 5, 0), 0).Append().Close();
        block.Close();
        template.SaveAs(Path.Combine(templates, "Форматы.dwg"));
        application.Host.DocManager.ReleaseDatabase(template);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
