using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using Strings = Eldeza.CadVentilation.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadVentilation.Commands's create-linear-volume command typed on the host's command table in a view's drawing opened as the program opens
/// it, on two connection points of the view's product the program draws there, both picks accepted as mirrored points of
/// one profile. The
/// command then asks in a WPF message box whether pipe properties are added, which cannot be shown or answered here.
/// </summary>
public sealed class LinearVolumeCreateCommandTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Two_drawn_mirrored_connection_points_picked_at_the_command_s_prompts_lead_it_to_its_cutting_graphic_prompt()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        var ids = PlaceMirroredPoints(new Factory<IConcurrentRepository>().Create(project), parameters.ProductId);
        // The command reads the picked points' connection point facades from the project's facade cache.
        var instances = new Factory<IConcurrentDataCacheWithCreation<IProductInstanceData>>().Create(project);
        var points = new Factory<IConcurrentDataCache<ISpaceConnectionPoint>>().Create(project);
        Assert.True(SpinWait.SpinUntil(() => ids.All(id => instances.GetOrAddDataCacheEntry(id.AsUntyped()).TryGetData(out var data) &&
            data.DrawableFamiliesData.Any(family => points.TryGetCacheEntry(family.Id, out var point) && point.TryGetData(out var facade) &&
                facade.Width.Equals(Width(0.3)))), TimeSpan.FromSeconds(30)));
        var documents = new Factory<IConcurrentReadOnlyDwgViewDocumentContainer>().Create(project);
        var drawn = new ObjectId[2];
        for (var i = 0; i < 400 && drawn.Any(id => id.IsNull); i++)
        {
            Thread.Sleep(50);
            application.Host.ContextExecutor.RunPending();
            for (var index = 0; index < 2 && documents.TryGetDocument(parameters.ViewId, out var attached); index++)
            {
                attached.DwgViewDocumentObjectIdMap.TryGetObjectId(ids[index].AsUntyped(), out drawn[index]);
            }
        }

        Assert.DoesNotContain(drawn, id => id.IsNull);
        foreach (var id in drawn)
        {
            parameters.Document.SelectionSetManager.Answer(new SelectionSet([new SelectionItem(id, [])]));
        }

        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_CREATE_LINEAR_VOLUME", parameters.Document);

        // A command that stopped before its third prompt tells why in the log.
        Assert.True(parameters.Document.SelectionSetManager.Prompts.Count == 3, string.Join("\n", application.LoggedErrors()));
        Assert.Equal([Strings.SelectFirstConnectionPoint, Strings.SelectSecondConnectionPoint, Strings.SelectGraphicsForAutoCuttingIfNecessary],
            parameters.Document.SelectionSetManager.Prompts);
        // Next the command asks whether pipe properties are added, in WPF's message box (Eldeza.Core.Wpf), which does not load here:
        // Eldeza.CadCommands.Implementation's register posts that failure to the exception logger, which writes it to the log.
        Assert.True(SpinWait.SpinUntil(() => application.LoggedErrors().Any(error => error.Contains("PresentationFramework")), TimeSpan.FromSeconds(20)));
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Two instances of one connection point component (0.3 m wide) in the view's product: at the origin facing -X and 2 m on facing +X.
    /// </summary>
    private static ProductInstanceId[] PlaceMirroredPoints(IConcurrentRepository repository, ModelId view)
    {
        var ids = new ProductInstanceId[2];
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(view, out var product));
            var component = access.NewProduct();
            component.AddFamilyOrThrow<ISpaceGraphicModel>();
            component.AddFamilyOrThrow<ISpaceConnectionPoint>().EditableFacade().SetProperty(point => point.Width, Width(0.3));
            for (var index = 0; index < 2; index++)
            {
                var instance = product.NewProductInstance(component);
                instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty(graphic => graphic.Transformation,
                    new TransformationMatrix(new Position3D(Meter.FromMeter(2 * index), Meter.FromMeter(0), Meter.FromMeter(0)),
                        index == 0 ? Vector3.ZAxis : -Vector3.ZAxis, Vector3.YAxis, index == 0 ? -Vector3.XAxis : Vector3.XAxis));
                ids[index] = instance.Id;
            }
        }, TransactionDescription.AddingProduct));
        return ids;
    }

    private static Length Width(double meters) => Length.CreateOrThrow(Meter.FromMeter(meters));
}
