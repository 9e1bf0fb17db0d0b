/*
 * Each test starts the application on its own temporary data folder, opens a project there and
 * writes the products it needs straight through repository transactions, so only the handler under
 * test runs through the command bus. It then sends commands through the project's repository
 * commands client and checks their outputs. Every send is bounded by WaitAsync with thirty
 * seconds, so a handler that never answers fails the test instead of hanging it. NewRepeater
 * builds the repeater shape that two tests share, and Dispose removes the folder after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadManualTraceRouting.Commands;
using Eldeza.Constructions.Commands;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Pipe.Events;
using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.Ventilation.Commands;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Editor.Pipe.Reactors's trace system handlers, which the manual trace routing command (Eldeza.CadManualTraceRouting.Commands, still out of the build) asks through the
/// command bus of a project opened in the started application: the system set in a view is the one read back as the
/// view's current trace system; a view that holds no system selection yet answers with a failure. The trace products
/// offered for routing are the linear volume products (updated between their two connection points by Eldeza.Ventilation.CommandHandlers's handler);
/// other products are not offered. The settings the command reads from a picked trace (to ask whether to switch to its
/// system and construction) come from Eldeza.Editor.Pipe.Reactors's handler: a repeated duct gives its system, no construction and its repeated
/// segment; a trace holding a repeater gives itself as the segment; a product instance with no repeater gives none. The
/// base point the command's point fixations start from is the trace's construction's place, asked through the bus (Eldeza.Constructions.CommandHandlers).
/// The joint elements the command offers (the fittings' list in its settings window) come from Eldeza.Editor.Pipe.Reactors's handler over Eldeza.RouteTrace's
/// provider: a fitting's kind follows from its connection points (two facing away a reducer, two at an angle an elbow,
/// three a tee, four a cross); a product with one connection point is no fitting.
/// </summary>
public sealed class ManualTraceRoutingCommandsTests : IDisposable
{
    /// <summary>
    /// A fresh folder name per instance; xUnit builds a new instance for each test, so no two tests
    /// share project data.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_system_set_in_a_view_is_its_current_trace_system_and_a_view_without_one_is_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Assigned inside the transaction lambda, so declared with default values outside it.
        ViewId view = default;
        ProductId system = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // The system is a bare product; SetSystemCommand takes only its untyped data object
            // id.
            system = access.NewProduct().Id;
            // Nothing sets this view's system selection before the first query, which is what
            // makes that query fail.
            view = access.NewProduct().NewView<IProductSpaceDwgView>().Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        // The three sends are awaited in turn, so the first query sees the view before any system
        // is set and the last sees it after.
        var unset = await client.ExecuteCommandAsync(new GetCurrentTraceSystemCommand(view)).WaitAsync(TimeSpan.FromSeconds(30));
        var set = await client.ExecuteCommandAsync(new SetSystemCommand(system.AsUntyped().DataObjectId, view)).WaitAsync(TimeSpan.FromSeconds(30));
        var current = await client.ExecuteCommandAsync(new GetCurrentTraceSystemCommand(view)).WaitAsync(TimeSpan.FromSeconds(30));

        // With no selection the query gives no output at all rather than a default id.
        Assert.False(unset.TryGetOutput(out _));
        Assert.True(set.TryGetOutput(out _));
        Assert.True(current.TryGetOutput(out var read));
        // The typed product id read back equals the one whose data object id was sent.
        Assert.Equal(system, read);
    }

    [Fact]
    public async Task A_linear_volume_product_updated_between_its_two_points_is_offered_as_a_trace_product_running_between_them()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId duct = default;
        // At(x) is a point x meters along the X axis; the two connection points lie at x 0 and x
        // 3.
        Position3D At(double x) => new(Meter.FromMeter(x), Meter.FromMeter(0), Meter.FromMeter(0));
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            // Place makes a component with a graphic model and a connection point family,
            // instances it in the duct product and sets that instance's transformation from the
            // given X and Z axes, with Y fixed to YAxis.
            void Place(Position3D point, Vector3 x, Vector3 z)
            {
                var component = access.NewProduct();
                component.AddFamilyOrThrow<ISpaceGraphicModel>();
                component.AddFamilyOrThrow<ISpaceConnectionPoint>();
                product.NewProductInstance(component).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                    .SetProperty(graphic => graphic.Transformation, new TransformationMatrix(point, x, Vector3.YAxis, z));
            }

            // The first point's Z axis is -X and the second's is +X, so the two face away from
            // each other across the 3 m run.
            Place(At(0), Vector3.ZAxis, -Vector3.XAxis);
            Place(At(3), -Vector3.ZAxis, Vector3.XAxis);
            // The linear volume family and the instance of a parametric graphic product are what
            // the update works on; the two connection point instances give its ends.
            product.AddFamilyOrThrow<ILinearVolume>();
            var graphic = access.NewProduct();
            graphic.AddFamilyOrThrow<IParametricGraphic>();
            product.NewProductInstance(graphic);
            duct = product.Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        // The update takes a list of model ids; the trace query below reads the axis ends this
        // update sets.
        var updated = await client.ExecuteCommandAsync(new UpdateLinearVolumeCommand(ConstantList.Create(duct.ModelId))).WaitAsync(TimeSpan.FromSeconds(30));
        // Any error text fails the test with that text; success gives an empty output.
        Assert.True(updated.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));

        var result = await client.ExecuteCommandAsync(new GetTraceProductsCommand()).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(result.TryGetOutput(out var traces));
        // Exactly one trace is offered: the duct, not the component products or the graphic
        // product.
        Assert.Equal(1, traces.Count);
        var trace = traces[0];
        Assert.Equal(duct, trace.Id);
        // The axis runs from the point placed first, at x 0, to the one placed second, at x 3.
        Assert.Equal((At(0), At(3)), (trace.Geometry.BeginAxis, trace.Geometry.EndAxis));
    }

    [Fact]
    public async Task A_duct_picked_in_a_building_section_gives_its_system_the_section_and_its_segment_and_the_section_s_base_point()
    {
        // The place given to the section below, (2, 1, 0), is also the base point expected at the
        // end.
        var sectionPlace = new Position3D(Meter.FromMeter(2), Meter.FromMeter(1), Meter.FromMeter(0));
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        ProductId host = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            // The host gets a graphic model family before the section is inserted under it as a
            // root construction.
            product.AddFamilyOrThrow<ISpaceGraphicModel>();
            host = product.Id;
        }, TransactionDescription.AddingProduct));
        // The section is created, then inserted at sectionPlace with identity axes; placed is the
        // insert's output, which the duct's construction binding names.
        var section = Output(await client.ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.BuildingSection, "Section A", "1")));
        var placed = Output(await client.ExecuteCommandAsync(new InsertRootConstructionCommand(host.ModelId, section,
            new TransformationMatrix(sectionPlace, Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis))));
        ProductId system = default, segment = default;
        ProductInstanceId duct = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            system = access.NewProduct().Id;
            var segmentProduct = access.NewProduct();
            segment = segmentProduct.Id;
            Assert.True(access.TryGetProduct(host.ModelId, out var hostProduct));
            // The duct is an instance of a repeater repeating the segment product, placed in the
            // host.
            var instance = hostProduct.NewProductInstance(NewRepeater(access, segmentProduct));
            // The system selection and construction binding are set on the instance's transient
            // families, fetched even if not attached yet.
            instance.GetTransientFamilyEvenIfNotAttached<ICurrentSystemSelection>().EditableFacade()
                .SetProperty(selection => selection.SystemId, system.AsUntyped().DataObjectId);
            instance.GetTransientFamilyEvenIfNotAttached<IConstructionBinding>().EditableFacade()
                .SetProperty(binding => binding.ConstructionId, placed);
            duct = instance.Id;
        }, TransactionDescription.AddingProduct));

        // The query takes the instance id, not the product id.
        var result = await client.ExecuteCommandAsync(new GetTraceSettingsCommand(duct)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(result.TryGetOutput(out var settings));
        // The settings give the system and construction set on the instance and the repeated
        // segment product, not the repeater product.
        Assert.Equal((system, placed, segment),
            (settings.SystemAndConstruction.SystemId, settings.SystemAndConstruction.ConstructionId, settings.SegmentId));
        // The base point is asked with the construction id from the settings and equals the place
        // given at insertion, (2, 1, 0).
        Assert.Equal(sectionPlace, await client.GetPointFixationBasePoint(settings.SystemAndConstruction.ConstructionId));
    }

    [Fact]
    public async Task A_trace_holding_a_repeater_is_its_own_segment_and_an_instance_without_a_repeater_gives_no_settings()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId holder = default;
        ProductInstanceId traceWithRepeater = default, plain = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var segmentProduct = access.NewProduct();
            var holderProduct = access.NewProduct();
            // The holder product contains one repeater instance; the trace instance is of the
            // holder, so its repeater sits one level below it.
            holderProduct.NewProductInstance(NewRepeater(access, segmentProduct));
            holder = holderProduct.Id;
            var host = access.NewProduct();
            traceWithRepeater = host.NewProductInstance(holderProduct).Id;
            // This instance is of the segment product itself, which contains no repeater.
            plain = host.NewProductInstance(segmentProduct).Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        var holding = await client.ExecuteCommandAsync(new GetTraceSettingsCommand(traceWithRepeater)).WaitAsync(TimeSpan.FromSeconds(30));
        var none = await client.ExecuteCommandAsync(new GetTraceSettingsCommand(plain)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(holding.TryGetOutput(out var held));
        // The holder is reported as its own segment, and with no binding set the construction id
        // is Empty.
        Assert.Equal((holder, ProductInstanceId.Empty), (held.SegmentId, held.SystemAndConstruction.ConstructionId));
        // An instance without a repeater gives no output at all.
        Assert.False(none.TryGetOutput(out _));
    }

    [Fact]
    public async Task Fittings_are_offered_as_joint_elements_of_the_kind_their_connection_points_give_and_a_one_point_product_is_not()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductId coupling = default, elbow = default, tee = default, cross = default, cap = default;
        // At(x, y) is a point in the XY plane.
        Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            // A connection point of a fitting: its origin and its Z axis pointing out of the fitting.
            void Point(IProduct fitting, Position3D at, Vector3 x, Vector3 z)
            {
                var component = access.NewProduct();
                component.AddFamilyOrThrow<ISpaceGraphicModel>();
                component.AddFamilyOrThrow<ISpaceConnectionPoint>();
                // The Y axis is z cross x, so each frame stays right-handed; for x = Y and z = -X,
                // (-X) × Y gives -Z.
                fitting.NewProductInstance(component).GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                    .SetProperty(graphic => graphic.Transformation, new TransformationMatrix(at, x, z.CrossProduct(x), z));
            }

            var product = access.NewProduct();
            // Coupling: two points 0.2 m apart on the X axis, facing -X and +X, away from each
            // other.
            Point(product, At(0, 0), Vector3.YAxis, -Vector3.XAxis);
            Point(product, At(0.2, 0), -Vector3.YAxis, Vector3.XAxis);
            coupling = product.Id;
            product = access.NewProduct();
            // Elbow: one point at the origin facing -X and one at (0.3, 0.3) facing +Y, at a right
            // angle.
            Point(product, At(0, 0), Vector3.YAxis, -Vector3.XAxis);
            Point(product, At(0.3, 0.3), Vector3.XAxis, Vector3.YAxis);
            elbow = product.Id;
            product = access.NewProduct();
            // Tee: two points at x -0.5 and x 0.5 facing away along X, and a branch at (0, 0.4)
            // facing +Y.
            Point(product, At(-0.5, 0), Vector3.YAxis, -Vector3.XAxis);
            Point(product, At(0.5, 0), -Vector3.YAxis, Vector3.XAxis);
            Point(product, At(0, 0.4), Vector3.XAxis, Vector3.YAxis);
            tee = product.Id;
            product = access.NewProduct();
            // Cross: the tee's three points plus a fourth at (0, -0.4) facing -Y.
            Point(product, At(-0.5, 0), Vector3.YAxis, -Vector3.XAxis);
            Point(product, At(0.5, 0), -Vector3.YAxis, Vector3.XAxis);
            Point(product, At(0, 0.4), Vector3.XAxis, Vector3.YAxis);
            Point(product, At(0, -0.4), -Vector3.XAxis, -Vector3.YAxis);
            cross = product.Id;
            product = access.NewProduct();
            // Cap: a single connection point, which the assertion below expects not to be offered.
            Point(product, At(0, 0), Vector3.YAxis, -Vector3.XAxis);
            cap = product.Id;
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        var result = await client.ExecuteCommandAsync(new GetJointElementsCommand()).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(result.TryGetOutput(out var offered));
        // KindOf gives the kind of the offered key for a product, or null when it is not offered;
        // SingleOrDefault throws if a product were keyed twice.
        JointElementType? KindOf(ProductId product) => offered.Keys.SingleOrDefault(key => key.Id == product)?.JointElementType;
        Assert.Equal((JointElementType.Reducer, JointElementType.Elbow, JointElementType.Tee, JointElementType.Cross, (JointElementType?)null),
            (KindOf(coupling), KindOf(elbow), KindOf(tee), KindOf(cross), KindOf(cap)));
        // The offered elements are looked up by a key built from the product id and the kind read
        // above.
        var elbowElements = offered[new JointElementProduct(elbow, JointElementType.Elbow)];
        // Two elements are offered for the elbow, each at a right angle within Angle.Epsilon,
        // matching its -X and +Y facing points.
        Assert.Equal(2, elbowElements.Count);
        Assert.All(elbowElements, element => Assert.True(element.Angle.Equals(Angle.HalfPi, Angle.Epsilon)));
        // Every tee element has a 1 m trunk: its trunk points at x -0.5 and x 0.5 lie 1 m apart.
        Assert.All(offered[new JointElementProduct(tee, JointElementType.Tee)],
            element => Assert.True(element.TrunkLength.Equals(Distance.CreateOrThrow(Meter.FromMeter(1)), Distance.Epsilon)));
    }

    /// <summary>
    /// A repeater as Eldeza.ModelsRepository knows one: the prototype, axis, graphic and repetition families and its one repeated instance.
    /// </summary>
    private static IProduct NewRepeater(RepositoryWriteAccess access, IProduct repeated)
    {
        // The four families added here together with one repeated instance are what the settings
        // handler is expected to treat as a repeater.
        var repeater = access.NewProduct();
        repeater.AddFamilyOrThrow<IPrototype>();
        repeater.AddFamilyOrThrow<IAxis>();
        repeater.AddFamilyOrThrow<ISpaceGraphicModel>();
        repeater.AddFamilyOrThrow<IRepeatAlongAxisParameters>();
        // The one repeated instance is of the given product, which GetTraceSettingsCommand reports
        // as the segment.
        repeater.NewProductInstance(repeated);
        return repeater;
    }

    public void Dispose()
    {
        // A test that failed before anything was written may leave no folder, hence the check.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
