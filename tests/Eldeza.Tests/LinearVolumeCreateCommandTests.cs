using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadViewDocuments.Synchronization;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using Strings = Eldeza.CadVentilation.Commands.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// 117's create-linear-volume command run from the project's command register on two connection points drawn into a
/// view's drawing: their data made by 199's product instance data controller (with their connection point facades in
/// the project's facade cache, which the command reads), both picks accepted as mirrored points of one profile. The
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
        var (parameters, _) = CadProjectDemoInsertCommandTests.ViewAndComponent(application, project);
        var ids = PlaceMirroredPoints(new Factory<IConcurrentRepository>().Create(project));
        var instances = new Factory<IConcurrentDataCacheWithCreation<IProductInstanceData>>().Create(project);
        var points = new Factory<IConcurrentDataCache<ISpaceConnectionPoint>>().Create(project);
        var entries = ids.Select(id => instances.GetOrAddDataCacheEntry(id.AsUntyped())).ToArray();
        Assert.True(SpinWait.SpinUntil(() => entries.All(entry => entry.TryGetData(out var data) && data.DrawableFamiliesData.Any(family =>
            points.TryGetCacheEntry(family.Id, out var point) && point.TryGetData(out var facade) && facade.Width.Equals(Width(0.3)))),
            TimeSpan.FromSeconds(30)));
        Draw(application, project, parameters, entries);

        var stop = await Record.ExceptionAsync(() => CadProjectDemoInsertCommandTests.Run(application, project, "ELDEZA_CREATE_LINEAR_VOLUME", parameters));

        Assert.Equal([Strings.SelectFirstConnectionPoint, Strings.SelectSecondConnectionPoint, Strings.SelectGraphicsForAutoCuttingIfNecessary],
            parameters.Document.SelectionSetManager.Prompts);
        // Next the command asks whether pipe properties are added, in WPF's message box (330), which does not load here.
        Assert.Contains("PresentationFramework", Assert.IsType<FileNotFoundException>(stop).Message);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Two instances of one connection point component (0.3 m wide) in a product: at the origin facing -X and 2 m on facing +X.
    /// </summary>
    private static ProductInstanceId[] PlaceMirroredPoints(IConcurrentRepository repository)
    {
        var ids = new ProductInstanceId[2];
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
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

    /// <summary>
    /// The instances drawn into the command's view drawing by 164's representation and view entity factories.
    /// </summary>
    private static void Draw(StartedApplication application, IAsyncNestedLifetime project, Eldeza.CadCommands.ProjectDocumentCommandParameters parameters,
        IDataCacheEntry<IProductInstanceData>[] entries)
    {
        var context = new RepresentationCreationContext(Default<IConcurrentProductInstanceLayerProvider>(), Default<IConcurrentClipSourceBlockProvider>(),
            Default<IConcurrentTableReferenceBlockPreparerFactory>(), Default<IConcurrentDocumentationRegisterBlockPreparerFactory>(),
            Default<IConcurrentTableInStampLayoutWriter>(), Default<IConcurrentJointElementGripsProvider>());
        var factory = new Factory<IConcurrentRepresentationFactory>().Create(project);
        var representations = entries.Select(entry =>
        {
            Assert.True(factory.TryCreateViewRepresentation(parameters.DwgViewDataEntry, entry, context, out var representation));
            return representation;
        }).ToArray();
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        var drawn = new Factory<IFactory<ViewId, IViewEntityFactory>>().Create(project).Create(project, parameters.ViewId).AddObjectViews(environment,
            parameters.Document.Database, ConstantList.Create(representations[0], representations[1]), parameters.DwgViewDataEntry.GetData()!,
            new Factory<IResettableSceneGraphicsController>().Create(project), Default<IAssociativityCadObjectService>());
        foreach (var entity in drawn)
        {
            parameters.Document.SelectionSetManager.Answer(new SelectionSet([new SelectionItem(entity.ObjectId, [])]));
        }
    }

    private static T Default<T>() => DispatchProxy.Create<T, ViewDocumentModelDrawingTests.Defaults>();

    private static Length Width(double meters) => Length.CreateOrThrow(Meter.FromMeter(meters));
}
