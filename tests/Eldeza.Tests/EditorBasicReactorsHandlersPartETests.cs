/*
 * Tests that set up templated symbols, families, specification views, levels and bare products
 * through repository transactions, then send reset-by-template, property order, specification
 * order, level position and 3D view commands through the command client. Each test reads the
 * result back through a read connection or checks the returned error text. PlaceTemplatedSymbol,
 * Symbol, Order, Open3D and Send are the shared helpers. One test checks only the
 * FamilyByTemplateIds constructor and needs no application. Dispose deletes the per-test folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events;
using Eldeza.Editor.Basic.Events.Families;
using Eldeza.Editor.Basic.Events.Levels;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using BaseStrings = Eldeza.RepositoryCommands.Base.Resources.Strings;
using EventStrings = Eldeza.Editor.Basic.Events.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Editor.Basic.Reactors's reset-by-template, property order, specification order and level position handlers answering the command
/// bus of a project opened in the started application.
/// </summary>
public sealed class EditorBasicReactorsHandlersPartETests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary folder.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The templated symbol starts at X = 7 and hides its own instance. Resetting only the position
    /// must bring X back to the template's 1 and keep the templated hidden object.
    /// </summary>
    [Fact]
    public async Task A_templated_symbol_s_position_is_reset_to_its_template_s_and_its_other_values_stay()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // The third element is the templated symbol's own hidden object, which must survive the
        // position reset.
        var (symbol, _, hides) = PlaceTemplatedSymbol(repository);

        // The templated symbol goes in the first list, which holds leader-template ids. The other
        // two lists stay empty.
        await Send(new Factory<IConcurrentRepositoryCommandsClient>().Create(project), new ResetPositionForFamiliesByTemplateCommand(new FamilyByTemplateIds(ConstantList.Create(symbol), ConstantList<FamilyId>.Empty, ConstantList<FamilyId>.Empty)));

        Assert.Equal((1.0, hides), Symbol(repository, symbol));
    }

    /// <summary>
    /// Resetting all properties must bring back both the template's X = 1 and the template's hidden
    /// object, the second tuple element.
    /// </summary>
    [Fact]
    public async Task A_templated_symbol_s_properties_are_all_reset_to_its_template_s()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var (symbol, hides, _) = PlaceTemplatedSymbol(repository);

        await Send(new Factory<IConcurrentRepositoryCommandsClient>().Create(project), new ResetPropertiesForFamiliesByTemplateCommand(new FamilyByTemplateIds(ConstantList.Create(symbol), ConstantList<FamilyId>.Empty, ConstantList<FamilyId>.Empty)));

        Assert.Equal((1.0, hides), Symbol(repository, symbol));
    }

    /// <summary>
    /// The constructor must reject a plain family id in the first list and a leader-template id in
    /// the third. ThrowsAny accepts any exception type. No repository is involved, so the test is
    /// synchronous.
    /// </summary>
    [Fact]
    public void Families_not_made_by_the_template_kind_of_their_list_are_refused()
    {
        var plain = new FamilyId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid())));
        var byLeaderTemplate = FamilyByTemplateIdProvider.CreateFamilyIdByLeaderTemplate(plain,
            new ProductInstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))), new ViewId(plain.DataObjectId));

        Assert.ThrowsAny<Exception>(() => new FamilyByTemplateIds(ConstantList.Create(plain), ConstantList<FamilyId>.Empty, ConstantList<FamilyId>.Empty));
        Assert.ThrowsAny<Exception>(() => new FamilyByTemplateIds(ConstantList<FamilyId>.Empty, ConstantList<FamilyId>.Empty, ConstantList.Create(byLeaderTemplate)));
    }

    [Fact]
    public async Task A_products_properties_are_ordered_as_sent_and_a_missing_product_is_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        ModelId product = default;
        FamilyId model = default, point = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var created = access.NewProduct();
            product = created.Id.ModelId;
            model = created.AddFamilyOrThrow<ISpaceGraphicModel>().Id;
            point = created.AddFamilyOrThrow<ISpaceConnectionPoint>().Id;
        }, TransactionDescription.AddingProduct));
        // These first calls only collect each family's field ids. Their order results are
        // discarded.
        Order(repository, model, out var modelFields);
        Order(repository, point, out var pointFields);
        // The connection point's first field is sent before the model's first field.
        var order = new List<RepositoryObjectFieldId> { new(point.DataObjectId, pointFields[0]), new(model.DataObjectId, modelFields[0]) };

        var ordered = await client.ExecuteCommandAsync(new SetProductPropertiesOrderCommand(product, order)).WaitAsync(TimeSpan.FromSeconds(30));
        // A freshly generated ModelId names no product, so this command is expected to be refused
        // with CannotAccessProduct.
        var refused = await client.ExecuteCommandAsync(new SetProductPropertiesOrderCommand(new ModelId(Guid.NewGuid()), order)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(ordered.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        // Positions count across the whole sent list: the point's field is first (0) and the
        // model's field second (1), even though each family gets only one entry. Each family's
        // order holds just the field sent for it.
        Assert.Equal([(pointFields[0], 0)], Order(repository, point, out _));
        Assert.Equal([(modelFields[0], 1)], Order(repository, model, out _));
        var errors = new List<string>();
        Assert.False(refused.TryGetAndHandleCommandOutput(errors.Add, out EmptyOutput _));
        Assert.Equal([BaseStrings.CannotAccessProduct], errors);
    }

    [Fact]
    public async Task A_specification_s_order_is_written_to_its_view_and_a_second_order_replaces_it()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        ViewId view = default;
        Assert.True(repository.TryExecuteTransaction(access => view = access.NewProduct().NewView<ISpecificationView>().Id, TransactionDescription.AddingProduct));
        // The row id is fresh and names no existing instance. The order is still expected to be
        // written for it.
        var row = new InstanceId(new RepositoryObjectId(view.DataObjectId.ModelId, new ModelObjectId(Guid.NewGuid())));

        var first = await client.ExecuteCommandAsync(new SetSpecificationOrderCommand(view, new Dictionary<InstanceId, int> { [row] = 3 })).WaitAsync(TimeSpan.FromSeconds(30));
        // A second order for the same row must replace the first, not add to it.
        var second = await client.ExecuteCommandAsync(new SetSpecificationOrderCommand(view, new Dictionary<InstanceId, int> { [row] = 5 })).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(first.TryGetOutput(out _) && second.TryGetOutput(out _));
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProductView(view, out var written));
        var order = Assert.Single(written.GetPredefinedFacades<ISpecificationOrder>()).Order;
        // `!` only silences the nullable warning. Assert.Single requires one entry, whose value
        // must be the second order's 5.
        Assert.Equal(5, Assert.Single(order!).Value);
    }

    [Fact]
    public async Task A_level_s_position_is_the_translation_of_its_instance_and_a_level_outside_any_instance_has_none()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        ProductInstanceId level = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            product.AddFamilyOrThrow<ISpaceGraphicModel>();
            var instance = access.NewProduct().NewProductInstance(product);
            instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade()
                .SetProperty(model => model.Transformation, new TransformationMatrix(Point(4, 5), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
            level = instance.Id;
        }, TransactionDescription.AddingProduct));
        // This id lies inside the level instance's context, so its level position must be the
        // instance's translation (4, 5, 0).
        var inLevel = new InstanceId(new RepositoryObjectId(level.AsUntyped().DataObjectId.ModelId, new ModelObjectId(Guid.NewGuid())), level.ToContextId());

        var placed = await client.ExecuteCommandAsync(new GetLevelPositionCommand(inLevel)).WaitAsync(TimeSpan.FromSeconds(30));
        // The level's own id carries no enclosing instance context, and no position is expected
        // for it.
        var outside = await client.ExecuteCommandAsync(new GetLevelPositionCommand(level.AsUntyped())).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(placed.TryGetOutput(out var position));
        Assert.Equal(Point(4, 5), position);
        Assert.False(outside.TryGetOutput(out _));
    }

    /// <summary>
    /// Both openings must return no errors. Afterwards the product must hold exactly one space dwg
    /// view, so the second opening created no new one. That view must have ShowProjection off.
    /// </summary>
    [Fact]
    public async Task A_products_3D_view_is_made_at_the_first_opening_and_reused_at_the_next()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        ProductId product = default;
        Assert.True(repository.TryExecuteTransaction(access => product = access.NewProduct().Id, TransactionDescription.AddingProduct));

        Assert.Equal(string.Empty, await Open3D(client, product));
        Assert.Equal(string.Empty, await Open3D(client, product));

        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(product, out var written));
        var view = Assert.Single(written.ModelViewsRead.OfType<IReadOnlyProductSpaceDwgView>());
        Assert.False(view.GetPredefinedFacadeOrThrow<ISpaceDwgViewParameters>().ShowProjection);
    }

    [Fact]
    public async Task A_missing_product_gets_no_3D_view()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        var error = await Open3D(client, new ProductId(new RepositoryObjectId(new ModelId(Guid.NewGuid()), new ModelObjectId(Guid.NewGuid()))));

        // A product id built from fresh Guids names no product, so the opening fails with
        // FailedToGetProduct.
        Assert.Equal(EventStrings.FailedToGetProduct, error);
    }

    /// <summary>
    /// Sends Open3DViewCommand and joins any error messages with "; ". An empty string therefore
    /// means the command reported no error. The Boolean result is ignored.
    /// </summary>
    private static async Task<string> Open3D(IConcurrentRepositoryCommandsClient client, ProductId product)
    {
        var result = await client.ExecuteCommandAsync(new Open3DViewCommand(product)).WaitAsync(TimeSpan.FromSeconds(30));
        var errors = new List<string>();
        result.TryGetAndHandleCommandOutput(errors.Add, out EmptyOutput _);
        return string.Join("; ", errors);
    }

    /// <summary>
    /// Puts a template symbol into a product's view at X = 1, hiding one instance of that product.
    /// It then derives a leader-template copy of the symbol for a second instance. The copy's
    /// properties are unlocked across all previous contexts before the copy is set to X = 7 and
    /// hides the second instance. The method returns the copy's id and both hidden objects' data
    /// object ids.
    /// </summary>
    private static (FamilyId Templated, RepositoryObjectId TemplateHides, RepositoryObjectId TemplatedHides) PlaceTemplatedSymbol(IConcurrentRepository repository)
    {
        FamilyId templated = default;
        ProductInstanceId templateHides = default, templatedHides = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            var view = product.NewView<IProductSpaceDwgView>();
            var template = view.AddPredefinedFamily<IElementGraphicSymbol>();
            // Each hidden object is an instance of the templated product, placed inside its own
            // new product.
            templateHides = access.NewProduct().NewProductInstance(product).Id;
            template.EditableFacade()
                .SetProperty(symbol => symbol.HiddenObjectId, templateHides)
                .SetProperty(symbol => symbol.Transformation, new TransformationMatrix(Point(1, 0), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
            templatedHides = access.NewProduct().NewProductInstance(product).Id;
            templated = FamilyByTemplateIdProvider.CreateFamilyIdByLeaderTemplate(template.Id, templatedHides, view.Id);
            Assert.True(access.TryGetPredefinedFamily(templated, out var family));
            foreach (var property in family.GetProperties())
            {
                property.UnlockAcrossAllPreviousContexts();
            }

            family.AsEditable<IElementGraphicSymbol>()
                .SetProperty(symbol => symbol.HiddenObjectId, templatedHides)
                .SetProperty(symbol => symbol.Transformation, new TransformationMatrix(Point(7, 0), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis));
        }, TransactionDescription.AddingProduct));
        // Confirms that the copy's own values were stored before any reset is tested.
        Assert.Equal((7.0, templatedHides.AsUntyped().DataObjectId), Symbol(repository, templated));
        return (templated, templateHides.AsUntyped().DataObjectId, templatedHides.AsUntyped().DataObjectId);
    }

    /// <summary>
    /// Reads the symbol's X translation in metres and the data object id of the object it hides.
    /// </summary>
    private static (double X, RepositoryObjectId Hides) Symbol(IConcurrentRepository repository, FamilyId id)
    {
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetPredefinedFamily(id, out var family));
        var symbol = family.AsPredefined<IElementGraphicSymbol>().Facade();
        return (symbol.Transformation.Translation.X.Value, symbol.HiddenObjectId.AsUntyped().DataObjectId);
    }

    /// <summary>
    /// `fields` lists the family's property ids in GetProperties order. The return value is the
    /// stored PropertiesOrder sorted by position.
    /// </summary>
    private static List<(DataValueFieldId Field, int Position)> Order(IConcurrentRepository repository, FamilyId id, out List<DataValueFieldId> fields)
    {
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetFamily(id, out var family));
        fields = family.GetProperties().Select(property => property.PropertyDescription.PropertyId).ToList();
        return family.PropertiesOrder.OrderBy(pair => pair.Value).Select(pair => (pair.Key, pair.Value)).ToList();
    }

    /// <summary>
    /// Builds a point in the XY plane, in metres.
    /// </summary>
    private static Position3D Point(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));

    /// <summary>
    /// Sends a command with no output and asserts that it produced an output. Any error text is not
    /// reported.
    /// </summary>
    private static async Task Send(IConcurrentRepositoryCommandsClient client, IRepositoryCommand<EmptyOutput> command)
    {
        var result = await client.ExecuteCommandAsync(command).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(result.TryGetOutput(out _));
    }

    /// <summary>
    /// The folder is deleted only if the test created it.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
