using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadCommands.Utils;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadProjectDemo.Commands.ViewReferences;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.ViewReferences;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using ReactorsStrings = Eldeza.Editor.Basic.Reactors.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// View clip references: 205's insert handler answering the command bus, storing a clip of a room's plan on a
/// documentation sheet under the source's name, with its contour kept relative to its placement, and refusing a target
/// that is no documentation sheet.
/// </summary>
public sealed class ViewClipReferenceCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_clip_inserted_through_the_command_bus_is_stored_on_the_sheet_with_its_source_s_name_and_its_contour()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (sourceViewId, sheetViewId) = RoomAndSheet(project);
        var placement = new TransformationMatrix(Point(100, 50), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);

        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(
            new InsertViewClipReferenceCommand(sourceViewId, sheetViewId, placement, ConstantList.Create(Point(0, 0), Point(10, 0), Point(10, 10)),
                Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(3)), TransformationMatrix.Identity)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(result.TryGetAndHandleCommandOutput(e => Assert.Fail(e), out EmptyOutput _));
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProductView(sheetViewId, out var view));
        var clip = Assert.Single(view.GetPredefinedFacades<IViewClipReference>());
        Assert.Equal((sourceViewId, "Room/Plan", 3d), (clip.SourceViewId, clip.Name, clip.Height.Meter.Value));
        Assert.Equal([(0d, 0d), (10d, 0d), (10d, 10d)], clip.BaseContour.Select(p => (p.X.Value, p.Y.Value)));
        var inserted = clip.Transformation.Transform(clip.BaseContour[0]);
        Assert.Equal((100d, 50d), (inserted.X.Value, inserted.Y.Value));
    }

    [Fact]
    public async Task A_clip_is_refused_on_a_view_that_is_no_documentation_sheet_and_nothing_is_added()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (sourceViewId, _) = RoomAndSheet(project);
        var contour = ConstantList.Create(Point(0, 0), Point(10, 0), Point(10, 10));

        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(
            new InsertViewClipReferenceCommand(sourceViewId, sourceViewId, TransformationMatrix.Identity, contour,
                Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(3)), TransformationMatrix.Identity)).WaitAsync(TimeSpan.FromSeconds(30));

        string? error = null;
        Assert.False(result.TryGetAndHandleCommandOutput(e => error = e, out EmptyOutput _));
        Assert.Equal(ReactorsStrings.OnlyDocumentationSheetCanContainPlacedViews, error);
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProductView(sourceViewId, out var view));
        Assert.Empty(view.GetPredefinedFacades<IViewClipReference>());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static Position3D Point(double x, double y) =>
        new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(0));

    /// <summary>
    /// A room with a plan view, and a documentation set with a sheet view.
    /// </summary>
    private static (ViewId Plan, ViewId Sheet) RoomAndSheet(IAsyncNestedLifetime project)
    {
        (ViewId, ViewId) created = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var room = access.NewNamedProduct("Room", null);
            var plan = ViewEntitiesPasteTests.NewSpaceView(room, "Plan").Id;
            var set = access.NewNamedProduct("Set", null);
            set.AddFamilyOrThrow<IDocumentationSet>();
            var sheet = ViewEntitiesPasteTests.NewSpaceView(set, "Sheet1");
            ((IProductView)sheet).AddPredefinedFamilyOrThrow<IMainSetSheet>();
            created = (plan, sheet.Id);
        }, TransactionDescription.AddingProduct));
        return created;
    }
}
