using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Views;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// 209's view template assignment commands (`AssignmentByViewTemplate/`) on a product instance drawn into a view's drawing,
/// run as 107's register runs them: the exclusion is sent through the command bus to 205's handler, which puts it on the view.
/// </summary>
public sealed class CadProjectDemoCommandsPartDTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_do_not_assign_command_keeps_the_view_template_s_leaders_and_symbol_from_the_selected_instance()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, _) = CadProjectDemoInsertCommandTests.ViewAndComponent(application, project);
        var (instance, _) = ViewDocumentModelDrawingTests.LevelInstance(project, new Position3D(Meter.FromMeter(1), Meter.FromMeter(1), Meter.FromMeter(0)));
        var context = new RepresentationCreationContext(Default<IConcurrentProductInstanceLayerProvider>(), Default<IConcurrentClipSourceBlockProvider>(),
            Default<IConcurrentTableReferenceBlockPreparerFactory>(), Default<IConcurrentDocumentationRegisterBlockPreparerFactory>(),
            Default<IConcurrentTableInStampLayoutWriter>(), Default<IConcurrentJointElementGripsProvider>());
        Assert.True(new Factory<IConcurrentRepresentationFactory>().Create(project).TryCreateViewRepresentation(parameters.DwgViewDataEntry, instance, context, out var representation));
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(application.Lifetime).Create(application.Host.CreateEnvironment());
        var entities = new Factory<IFactory<ViewId, IViewEntityFactory>>().Create(project).Create(project, parameters.ViewId).AddObjectViews(environment,
            parameters.Document.Database, ConstantList.Create(representation), parameters.DwgViewDataEntry.GetData()!,
            new Factory<IResettableSceneGraphicsController>().Create(project), Default<IAssociativityCadObjectService>());
        parameters.Document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(entities[0].ObjectId, ImmutableList<FullSubentityPath>.Empty)]));
        var repository = new Factory<IConcurrentRepository>().Create(project);

        await CadProjectDemoInsertCommandTests.Run(application, project, "ELDEZA_DO_NOT_ASSIGN_LEADERS_AND_GRAPHIC_SYMBOL_BY_VIEW_TEMPLATE", parameters);
        await WaitFor(() => Excluded(repository, parameters.ViewId) == (true, true));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    private static (bool Leaders, bool Symbol) Excluded(IConcurrentRepository repository, ViewId viewId)
    {
        using var read = repository.ReadConnection();
        Assert.True(read.TryGetProductView(viewId, out var view));
        return (view.GetPredefinedFacades<IProductInstanceExcludeFromApplyingLeadersByViewTemplate>().Any(),
            view.GetPredefinedFacades<IProductInstanceExcludeFromApplyingGraphicSymbolByViewTemplate>().Any());
    }

    private static T Default<T>() => DispatchProxy.Create<T, ViewDocumentModelDrawingTests.Defaults>();

    private static async Task WaitFor(Func<bool> condition)
    {
        var clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "The command's change did not reach the view.");
            await Task.Delay(50);
        }
    }
}
