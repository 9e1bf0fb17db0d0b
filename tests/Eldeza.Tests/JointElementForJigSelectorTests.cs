using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadManualTraceRouting.Commands.Jig;
using Eldeza.CadManualTraceRouting.Commands.ViewModels;
using Eldeza.CadPlatform;
using Eldeza.CadTraceRouting.Common;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadManualTraceRouting.Commands's jig selector, made as the manual routing command makes it (through its factory, on a routing view model its
/// factory builds from the project's route trace information): a project with a duct and a 90° elbow, the routing
/// state on the duct's end at 3 m along X, facing X. At each cursor point the selector gives the segment to draw and
/// the joint element at its start: straight on, the duct goes on with no joint element; off to the side, the elbow,
/// turned toward the point, and the segment from its outlet; back behind the connection, where no joint element
/// turns, nothing.
/// </summary>
public sealed class JointElementForJigSelectorTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task Straight_on_from_the_connection_the_segment_goes_on_with_no_joint_element()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (selector, _, _) = await RoutingFromDuctEnd(application, project);

        var (selected, drawAxis, jointElement, jointElements, start, end) = Select(application, project, selector, At(6, 0));

        Assert.True(selected);
        Assert.True(drawAxis);
        Assert.Null(jointElement.AxialJointElement);
        Assert.All(jointElements, element => Assert.Null(element.AxialJointElement));
        Assert.Equal((At(3, 0), At(6, 0)), (start, end));
    }

    [Fact]
    public async Task Off_to_the_side_the_elbow_turns_toward_the_point_and_the_segment_leaves_its_outlet()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (selector, viewModel, elbow) = await RoutingFromDuctEnd(application, project);

        var (selected, _, jointElement, jointElements, start, end) = Select(application, project, selector, At(3, 2));
        viewModel.SetUsedJointElements(jointElements);

        Assert.True(selected);
        Assert.Equal(elbow, jointElement.AxialJointElement?.JointElement.ProductId);
        var used = viewModel.GetUsedJointElementProducts();
        Assert.Equal((1, elbow), (used.Count, used[0].ProductId));
        Assert.True(Meter.ValueInMeter(start.DistanceTo(jointElement.AxialJointElement!.ToTraceAxisPosition).Meter) < 1e-9);
        Assert.True((end - start).Normalize(ZeroVectorStrategy.Throw).IsCodirectional(Vector3.YAxis, 1e-9));
        Assert.Equal(2, Meter.ValueInMeter(end.Y), 9);
    }

    [Fact]
    public async Task Back_behind_the_connection_no_joint_element_turns_and_no_segment_is_given()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (selector, _, _) = await RoutingFromDuctEnd(application, project);

        Assert.False(Select(application, project, selector, At(1, 0)).Selected);
    }

    /// <summary>
    /// The project's duct (3 m along X) and elbow (From facing -X, To facing Y), the routing view model the command's
    /// factory builds for a view with the duct selected and the middle centre axis, its routing state on the duct's end,
    /// and the selector the command's factory makes on it.
    /// </summary>
    private static async Task<(IJointElementForJigSelector Selector, IConcurrentManualTraceRoutingViewModel ViewModel, ProductId Elbow)>
        RoutingFromDuctEnd(StartedApplication application, IAsyncNestedLifetime project)
    {
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId duct = default, elbow = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            void Point(IProduct product, Position3D at, Vector3 x, Vector3 z)
            {
                var component = access.NewProduct();
                component.AddFamilyOrThrow<ISpaceGraphicModel>();
                component.AddFamilyOrThrow<ISpaceConnectionPoint>();
                product.NewProductInstance(component).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                    .SetProperty(graphic => graphic.Transformation, new TransformationMatrix(at, x, z.CrossProduct(x), z));
            }

            var ductProduct = access.NewProduct();
            Point(ductProduct, At(0, 0), Vector3.ZAxis, -Vector3.XAxis);
            Point(ductProduct, At(3, 0), -Vector3.ZAxis, Vector3.XAxis);
            ductProduct.AddFamilyOrThrow<ILinearVolume>();
            var graphic = access.NewProduct();
            graphic.AddFamilyOrThrow<IParametricGraphic>();
            ductProduct.NewProductInstance(graphic);
            duct = ductProduct.Id;
            var elbowProduct = access.NewProduct();
            Point(elbowProduct, At(0, 0), Vector3.ZAxis, -Vector3.XAxis);
            Point(elbowProduct, At(0.3, 0.3), -Vector3.ZAxis, Vector3.YAxis);
            elbow = elbowProduct.Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var updated = await client.ExecuteCommandAsync(new UpdateLinearVolumeCommand(ConstantList.Create(duct.ModelId))).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(updated.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        var commandEnvironment = new CadCommandEnvironmentProvider(
            new Factory<IConcurrentCadEnvironmentFactory>().Create(project).Create(application.Host.CreateEnvironment()));
        var routeTraceInfo = await new Factory<IConcurrentRouteTraceInfoCreator>().Create(project)
            .CreateAsync(new ProductId(parameters.ProductDataEntry.Id), parameters.ViewId);
        var viewModel = new Factory<IConcurrentManualTraceRoutingViewModelFactory>().Create(project)
            .Create(project, commandEnvironment, parameters, routeTraceInfo, ViewCurrentConstructionCandidates.Empty);
        viewModel.SelectedTraceAxisKind = TraceAxisKind.MiddleCenter;
        var ductInfo = routeTraceInfo.TraceProductsInfo.TracesCatalog.TraceProductInfos[duct];
        viewModel.SelectedProduct = new TraceProductViewModel(ductInfo.ProductData, _ => { });
        viewModel.InformationToRouteTraceProvider.SetPreviousTraceConnectionPoint(new TraceConnectionPointParameters(
            new ConnectionForJointElement(ProductInstanceId.Empty, ductInfo.TraceProductDescription.Geometry.EndConnectionPoint)));
        var selector = new Factory<IConcurrentManualTraceRoutingViewModel, IJointElementForJigSelector>().Create(project, viewModel);
        return (selector, viewModel, elbow);
    }

    /// <summary>
    /// The selector's answer for a cursor point, in an environment of the host as the jig's is.
    /// </summary>
    private static (bool Selected, bool DrawAxis, JointElementForJig JointElement, IReadOnlyList<JointElementForJig> JointElements, Position3D Start,
        Position3D End) Select(StartedApplication application, IAsyncNestedLifetime project, IJointElementForJigSelector selector, Position3D point)
    {
        var environment = new Factory<IConcurrentCadEnvironmentFactory>().Create(project).Create(application.Host.CreateEnvironment());
        var selected = selector.SelectJointElementsAndPositions(environment, point, false, out var drawAxis, out var jointElement, out var jointElements,
            out _, out _, out var start, out var end);
        return (selected, drawAxis, jointElement, jointElements, start, end);
    }

    private static Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
