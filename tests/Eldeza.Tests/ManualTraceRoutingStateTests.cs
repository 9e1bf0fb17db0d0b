/*
 * The test opens a project, seeds it twice with ClosingTraceSegmentTests's data so two ducts are
 * offered, and picks the second in a routing view model built inside a nested lifetime that ends
 * before the view's document and the project close. It then opens the same folder again as a new
 * project lifetime and builds a second view model in the same way, expecting the same duct to be
 * chosen. RoutingViewModel is the shared step: from the project's factories it builds the route
 * trace info, the command environment and the view model.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadCommands;
using Eldeza.CadManualTraceRouting.Commands.ViewModels;
using Eldeza.CadPlatform;
using Eldeza.CadTraceRouting.Common;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.TraceRouting.DataCache;
using Prisarix.Collections.WriteProtected.Constant.List;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The manual routing window's choices kept per project: Eldeza.CadManualTraceRouting.Commands's state restorer saves the routing view model's choices in
/// the project's user data when the command's lifetime ends and sets them again on the view model the command's factory
/// makes in the project opened again.
/// </summary>
public sealed class ManualTraceRoutingStateTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_component_chosen_in_the_routing_window_is_chosen_again_when_the_project_is_opened_again()
    {
        using var application = new StartedApplication(_dataFolder);
        ViewId view;
        ProductId chosen;
        await using (var project = await application.OpenProject(_dataFolder))
        {
            await ClosingTraceSegmentTests.Seed(project);
            // Seeded twice so two ducts are offered, letting the saved choice differ from the
            // first one offered.
            await ClosingTraceSegmentTests.Seed(project);
            var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
            view = parameters.ViewId;
            // Choices are made inside this async lifetime, whose disposal at the end of the block
            // is where the choice is expected to be saved.
            await using (var run = project.CreateAsyncLifetime())
            {
                var (viewModel, info) = await RoutingViewModel(application, project, run, parameters);
                var ducts = info.TraceProductsInfo.TracesCatalog.TraceProductInfos.Values.ToArray();
                Assert.Equal(2, ducts.Length);
                viewModel.SelectedProduct = new TraceProductViewModel(ducts[0].ProductData, _ => { });
                // The second duct is selected last, so it is the choice that should be saved.
                viewModel.SelectedProduct = new TraceProductViewModel(ducts[1].ProductData, _ => { });
                // The chosen id is read back from the view model rather than from the duct data.
                chosen = viewModel.SelectedProduct.ProductId!.Value;
            }

            // The view's document is closed before the first project lifetime is disposed.
            Assert.True(application.Host.DocManager.Close(parameters.Document));
        }

        // The second project lifetime is built by hand on the same data folder, with both the
        // configuration and its location registered.
        var configuration = new ProjectConfiguration(true, _dataFolder, "Project1");
        await using var reopened = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        // The view is opened again by the id kept from the first run.
        var reopenedParameters = CadProjectDemoInsertCommandTests.OpenView(application, reopened, view);
        await using var next = reopened.CreateAsyncLifetime();

        var (restored, _) = await RoutingViewModel(application, reopened, next, reopenedParameters);

        // The first offered component is the one chosen first: the restored choice is the saved one, not a default.
        Assert.NotEqual(chosen, restored.TraceProductsAvailableForSelection[0].ProductId);
        // SelectedProduct may be null; the null-conditional turns a missing restore into a failed
        // equality instead of an exception.
        Assert.Equal(chosen, restored.SelectedProduct?.ProductId);
        Assert.True(application.Host.DocManager.Close(reopenedParameters.Document));
    }

    /// <summary>
    /// The routing view model the command's factory makes for the open view's product, in the given lifetime.
    /// </summary>
    private static async Task<(IConcurrentManualTraceRoutingViewModel, RouteTraceInfo)> RoutingViewModel(StartedApplication application,
        IAsyncNestedLifetime project, ILifetime lifetime, ProjectDocumentCommandParameters parameters)
    {
        // The info is made for the product id built from the parameters' product data entry and
        // for the open view.
        var info = await new Factory<IConcurrentRouteTraceInfoCreator>().Create(project)
            .CreateAsync(new ProductId(parameters.ProductDataEntry.Id), parameters.ViewId);
        // The project's factory turns an environment the host creates into the CAD environment the
        // view model receives.
        var environment = new CadCommandEnvironmentProvider(
            new Factory<IConcurrentCadEnvironmentFactory>().Create(project).Create(application.Host.CreateEnvironment()));
        // No construction candidates are passed, so only the saved product choice is under test.
        var viewModel = new Factory<IConcurrentManualTraceRoutingViewModelFactory>().Create(project)
            .Create(lifetime, environment, parameters, info, ViewCurrentConstructionCandidates.Empty);
        return (viewModel, info);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
