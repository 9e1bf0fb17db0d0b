/*
 * Covers the connection points conversion command from the host command table down to the
 * repository. The first test invokes the command with no project open and waits for the mapper's
 * warning notification. The row view model test needs no application. The conversion tests open a
 * project, write products in one transaction, send ConvertConnectionPointsCommand through the
 * project's command client and read the result back. The last test pushes product data into the
 * project's internal cache and polls the add-window view model on the UI dispatcher until the
 * expected components are listed.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Eldeza.CadConnectionPoints.Commands;
using Eldeza.CadConnectionPoints.Commands.ViewModels;
using Eldeza.CadPlatform;
using Eldeza.Container;
using Eldeza.Core;
using Eldeza.Container.Implementation;
using Eldeza.Container.Registration;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.Editor.Basic.Events.ConnectionPoint;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.Notification;
using Eldeza.ProductCategorization.Data;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.CadInterop.Commands;
using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Eldeza.Tests.ProjectCommands;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using CommandStrings = Eldeza.CadConnectionPoints.Commands.Resources.Strings;
using MapperStrings = Eldeza.CadCommands.Implementation.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadConnectionPoints.Commands's connection points command: the started application hands it to the host through Eldeza.CadCommands.Implementation's
/// mapper, whose placeholder refuses it with no project open. Its pick's method names its WPF dialog,
/// so it does not load here (its "no components" notice neither); followed through its code, the
/// component chosen is sent for conversion, which Eldeza.Editor.Basic.Reactors's handler answers on the project's bus.
/// </summary>
public sealed class CadConnectionPointsCommandTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_started_application_hands_the_command_to_the_host_which_runs_it_with_no_project_as_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        // Exactly one command on the host table has this name, and it must be a modal command.
        var command = Assert.IsType<ModalCadCommand>(application.Host.CadCommandManager.Commands.Single(c => c.Name == "ELDEZA_CONVERT_CONNECTION_POINTS"));
        // The group, the localized description and the prohibited modal type are checked together
        // as one tuple.
        Assert.Equal(("ELDEZA_COMMON", CommandStrings.ConvertConnectionPoints, ModalCadCommandType.ModalProhibited), (command.Group, command.Description, command.Type));

        // The catcher is created from the listening lifetime before the command runs, so the
        // warning cannot arrive before anyone listens.
        await using var lifetime = await application.ListenToNotifications();
        var notifications = new Factory<NotificationCatcher>().Create(lifetime);
        // A drawing is open but no project is, so the mapper answers with its placeholder.
        application.Host.CadCommandManager.Invoke("ELDEZA_COMMON", "ELDEZA_CONVERT_CONNECTION_POINTS", application.Host.CreateEnvironment(), application.Host.DocManager.Open("Drawing1.dwg"));

        var notification = await notifications.Next();
        // The first notification after the invocation must be the project-not-open warning.
        Assert.Equal((NotificationLevel.Warning, MapperStrings.ProjectNotOpenWarning), (notification.Level, notification.Message));
    }

    [Fact]
    public void A_sketch_row_starts_on_the_first_component_refuses_a_null_one_and_needs_one_to_choose_from()
    {
        var first = new CategorizedProduct(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())), "Project", "A");
        // The collection holds one project component and no standard ones.
        var row = new SketchToPointRowViewModel("Sketch1", new ProjectAndStandardProductCollection([first], [], null));

        // With no choice made yet, the row selects the first project component.
        Assert.Same(first, row.SelectedPoint);
        // The selection setter rejects null.
        Assert.Throws<ArgumentNullException>(() => row.SelectedPoint = null!);
        // A row cannot be built without at least one component to choose from.
        Assert.Throws<InvalidOperationException>(() => new SketchToPointRowViewModel("Sketch1", new ProjectAndStandardProductCollection([], [], null)));
    }

    [Fact]
    public async Task A_product_s_connection_point_converted_with_a_chosen_component_becomes_an_instance_of_it_in_its_place()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The connection point's placement is (1, 2, 0) m with the standard axes. The converted
        // instance must keep it.
        var placement = new TransformationMatrix(new Position3D(Meter.FromMeter(1), Meter.FromMeter(2), Meter.FromMeter(0)), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);
        var width = Length.CreateOrThrow(Meter.FromMeter(0.3));
        (ModelId Component, ModelId Target) ids = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // The component gets graphic model and connection point families, the facades the
            // converted instance is checked against.
            var component = access.NewNamedProduct("Point", null);
            component.AddFamilyOrThrow<ISpaceGraphicModel>();
            component.AddFamilyOrThrow<ISpaceConnectionPoint>();
            var target = access.NewNamedProduct("Fan", null);
            // The target gets one connection whose transformation and width are set. Conversion
            // must carry both over.
            target.AddPredefinedFamily<ISpaceConnection>().EditableFacade().SetProperty(c => c.Transformation, placement).SetProperty(c => c.Width, width);
            ids = (component.Id.ModelId, target.Id.ModelId);
        }, TransactionDescription.AddingProduct));

        // The command's pick (its WPF window, followed through its code) gives the chosen component; the command sends this.
        var result = await Client(project).ExecuteCommandAsync(new ConvertConnectionPointsCommand(ids.Component)).WaitAsync(TimeSpan.FromSeconds(30));

        // The wait is capped at 30 seconds, so a hanging conversion fails the test instead of
        // blocking it.
        Assert.True(result.TryGetOutput(out _));
        using var read = repository.ReadConnection();
        Assert.True(read.TryGetProduct(ids.Target, out var converted));
        // The connection facade is removed from the target.
        Assert.Empty(converted.GetPredefinedFacades<ISpaceConnection>());
        // It is replaced by exactly one nested instance of the chosen component.
        var instance = Assert.Single(((IReadOnlyProductInstanceComposition)converted).NestedInstances);
        Assert.Equal(ids.Component, instance.Product.Id.ModelId);
        // The instance's graphic transformation equals the old connection's placement.
        Assert.Equal(placement, instance.GetPredefinedFacades<ISpaceGraphicModel>().Single().Transformation);
        // The instance's connection point width equals the old connection's width.
        Assert.Equal(width, instance.GetPredefinedFacades<ISpaceConnectionPoint>().Single().Width);
    }

    [Fact]
    public async Task Connection_points_placed_by_each_other_fail_the_conversion_instead_of_retrying_forever_and_stay_in_place()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // This resolves the field id behind ISpaceConnection.Transformation. The test uses it to
        // reach the raw field on each facade.
        var transformation = new Factory<IConcurrentFamilyFacadeFieldIdProvider>().Create(project)
            .FromPredefinedFacade<ISpaceConnection, TransformationMatrix>(c => c.Transformation);
        (ModelId Component, ModelId Target) ids = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var component = access.NewNamedProduct("Point", null);
            component.AddFamilyOrThrow<ISpaceGraphicModel>();
            component.AddFamilyOrThrow<ISpaceConnectionPoint>();
            var target = access.NewNamedProduct("Fan", null);
            var first = target.AddPredefinedFamily<ISpaceConnection>();
            var second = target.AddPredefinedFamily<ISpaceConnection>();
            // Each point's placement follows the other's, so neither can be converted before the other.
            first.AsRepositoryObject().GetObjectReflection().SetInstanceValue(first.GetProperty<TransformationMatrix>(transformation).FieldId,
                new DelegateValue<TransformationMatrix>(second.GetProperty<TransformationMatrix>(transformation).FieldId));
            second.AsRepositoryObject().GetObjectReflection().SetInstanceValue(second.GetProperty<TransformationMatrix>(transformation).FieldId,
                new DelegateValue<TransformationMatrix>(first.GetProperty<TransformationMatrix>(transformation).FieldId));
            ids = (component.Id.ModelId, target.Id.ModelId);
        }, TransactionDescription.AddingProduct));

        // The expected failure is an AggregateException holding one ArgumentException. A 30-second
        // timeout would throw a TimeoutException instead, so an endless retry fails this
        // assertion.
        var failure = await Assert.ThrowsAsync<AggregateException>(() =>
            Client(project).ExecuteCommandAsync(new ConvertConnectionPointsCommand(ids.Component)).WaitAsync(TimeSpan.FromSeconds(30)));
        Assert.IsType<ArgumentException>(Assert.Single(failure.InnerExceptions));

        using var read = repository.ReadConnection();
        Assert.True(read.TryGetProduct(ids.Target, out var target));
        // After the failure both connections are still there and no instance was added: the failed
        // conversion left the product unchanged.
        Assert.Equal(2, target.GetPredefinedFacades<ISpaceConnection>().Count());
        Assert.Empty(((IReadOnlyProductInstanceComposition)target).NestedInstances);
    }

    [Fact]
    public async Task The_add_window_s_components_follow_the_project_s_cached_products_but_the_view_s_own()
    {
        using var application = new StartedApplication(_dataFolder);
        // The project lifetime is built directly from a configuration, as in the cacheless entry
        // test.
        Directory.CreateDirectory(_dataFolder);
        var configuration = new ProjectConfiguration(false, _dataFolder, "Project1");
        await using var project = await application.ApplicationLifetime.CreateAsyncLifetime<IProjectLifetimeTag>(ConstantList.Create<IRegistration>(
            new InstanceRegistration<IProjectLifetimeTag>(configuration), new InstanceRegistration<IProjectLifetimeTag>(configuration.ProjectLocation)));
        // The repository id is the key the cached data is pushed under.
        var repositoryId = new Factory<IConcurrentServerRepository>().Create(project).RepositoryId;
        // Two products with fresh ids: the window's own target and a component.
        Product target = new(NewId(), "Target"), point = new(NewId(), "Point");

        // The view model is made for the target's model, so the target is the product it must
        // leave out.
        var viewModel = new Factory<ModelId, IConcurrentAddConnectionPointViewModel>().Create(project, target.Id.DataObjectId.ModelId);
        var cache = new Factory<IConcurrentDataCacheInternal<IProductsWithConnectionPointOptionData>>().Create(project);
        // The pushed data lists both products.
        var products = new ProductsWithConnectionPointOptionData([target, point]);

        // The view model changes its collection on the UI thread, where the window reads it.
        var dispatcher = new Factory<IConcurrentUIDispatcherManager>().Create(project);
        (bool Point, bool Target) Listed()
        {
            (bool, bool) listed = default;
            // The collection is read on the UI thread, and the lambda returns the two membership
            // checks to this thread.
            dispatcher.Invoke(() => listed = (viewModel.AllConnectionPointsProducts.ProjectContainsItem(point.Id.DataObjectId.Id),
                viewModel.AllConnectionPointsProducts.ProjectContainsItem(target.Id.DataObjectId.Id)));
            return listed;
        }

        // The view model may subscribe after a first push, and the project's controller may put its own data over it: the data is put again until listed.
        await Poll.Until(() =>
        {
            // Data is pushed again only while the component is still missing. A later pass does
            // not push over a listing that already shows it.
            if (!Listed().Point)
            {
                cache.PushData(repositoryId, products);
            }

            // Polling ends once the component is listed and the target is not.
            return Listed() == (true, false);
        });
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Each call gives a product instance id built from two fresh Guids.
    /// </summary>
    private static InstanceId NewId() => new(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));

    /// <summary>
    /// The record is both the cache entry and its own data: GetData and ProductName return itself.
    /// </summary>
    private sealed record Product(InstanceId Id, string Name) : IDataCacheEntry<IProductData>, IProductData, IProductName
    {
        public Type DataIfaceId => typeof(IProductData);
        public IProductData GetData() => this;
        public IProductName ProductName => this;
        /// <summary>
        /// The category hierarchy is null for these products.
        /// </summary>
        public IDataCacheEntry<CategoryHierarchy> CategoryHierarchy => null!;
        public IReadOnlyList<IDataCacheEntry<IViewData>> Views => [];
        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => [];
        public FamilyId FamilyId => default;
    }
}
