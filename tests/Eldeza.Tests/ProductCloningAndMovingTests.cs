/*
 * Two tests of copying through the command bus. The first writes a product named "Supply unit"
 * into a template components repository file under the program options folder, using a separate
 * project. It then runs the create-from-template command in a new project and expects that project
 * to hold exactly that product. The second puts a fan instance into a room with a view, and binds
 * the instance to the layer "Supply" in that view. It then clones the instance one metre along X
 * within the same view, and expects both the source and the clone to be bound to "Supply".
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Cloning;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// A product copied into a project from the program's template repository: Eldeza.ServerUtils's program repositories import helper
/// finds the repository under the program options folder, and Eldeza.Editor.Basic.Reactors's handler answers the command bus with the copy; and
/// a product instance copied within its view, whose user-defined layer binding Eldeza.ServerUtils's preprocessing clones with it.
/// (A product pasted on the host is shown by <see cref="ViewEntitiesPasteTests"/>, a product moved with its duct by
/// <see cref="GripObjectMoveTests"/>.)
/// </summary>
public sealed class ProductCloningAndMovingTests : IDisposable
{
    /// <summary>
    /// Default description and mode, used for both write transactions.
    /// </summary>
    private static readonly TransactionInfo Write = new(TransactionDescription.Default, TransactionMode.Default);

    /// <summary>
    /// Random per instance; Dispose deletes it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_product_of_the_template_components_repository_is_copied_into_the_project_through_the_command_bus()
    {
        using var application = new StartedApplication(_dataFolder);
        // The options folder lies under the application's local app data folder, under
        // common\ProgramOptions.
        var programOptions = Path.Combine(new Factory<Eldeza.Application.IApplicationInformation>().Create(application.Lifetime).LocalAppDataFolder,
            "common", "ProgramOptions");
        // Created before the repository file is written into it.
        Directory.CreateDirectory(programOptions);
        ModelId template = default;
        // A separate project in its own subfolder is used only to create the template repository.
        // The block ends, closing the repository and then this project, before the target project
        // opens.
        await using (var other = await application.OpenProject(Path.Combine(_dataFolder, "other")))
        {
            using var repository = new Factory<IConcurrentExternalRepositoryCreator<IExternalWriteAccessRepository>>().Create(other)
                .Create(other, Path.Combine(programOptions, "TemplateComponents.repository"));
            Assert.True(repository.TryExecuteTransaction(access =>
            {
                var product = access.NewProduct();
                product.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, "Supply unit");
                template = product.ProductId;
            }, Write));
        }

        // A different subfolder from the template project, so the project starts with no products.
        await using var project = await application.OpenProject(Path.Combine(_dataFolder, "project"));
        // WaitAsync throws a TimeoutException if the command has not finished within 30 s.
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new CreateProductFromTemplateCommand(template)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(result.TryGetOutput(out _));
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        // Assert.Single requires the copy to be the project's only product, carrying the
        // template's name.
        Assert.Equal("Supply unit", Assert.Single(read.GetProducts()).GetProductName());
    }

    [Fact]
    public async Task A_product_instance_copied_within_its_view_takes_its_user_defined_layer_along()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId viewId = default;
        ProductInstanceId source = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var room = access.NewProduct();
            var fan = access.NewProduct();
            fan.GetOrAddFamily<ISpaceGraphicModel>();
            var instance = room.NewProductInstance(fan);
            source = instance.Id;
            // Uses the view helper from the paste tests to add a view named "Plan" for the room.
            var view = ViewEntitiesPasteTests.NewSpaceView(room, "Plan");
            viewId = view.Id;
            // The view's user-defined layer family binds the source instance to the layer
            // "Supply".
            view.AddPredefinedFamily<IProductInstanceUserDefinedLayer>().EditableFacade()
                .SetProperty(layer => layer.ProductInstanceId, instance.Id)
                .SetProperty(layer => layer.LayerName, "Supply");
        }, Write));
        // Translation of 1 m along X with the unit axes, so the clone is only moved.
        var shift = new TransformationMatrix(new Position3D(Meter.FromMeter(1), Meter.FromMeter(0), Meter.FromMeter(0)), Vector3.XAxis, Vector3.YAxis, Vector3.ZAxis);

        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(new CloneObjectsCommand(
            new CloningMultipleObjectsInfo(ConstantList.Create(new CloneSourceInfo(new ProductInstanceOrFamilyId(source), shift)), viewId, viewId)))
            .WaitAsync(TimeSpan.FromSeconds(30));

        // On an error output the message fails the test; otherwise an empty output is expected.
        Assert.True(result.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        using var read = repository.ReadConnection();
        // The view's model id is used to look up the product the view belongs to.
        Assert.True(read.TryGetProduct(viewId.ModelId, out var product));
        // Exactly one nested instance other than the source is expected, and that one is the
        // clone.
        var clone = Assert.Single(((IReadOnlyProductInstanceComposition)product).NestedInstances, i => i.Id != source).Id;
        Assert.True(read.TryGetProductView(viewId, out var copiedView));
        // OrderBy on a boolean puts false first, so the source binding comes before the clone's.
        // The expected list needs exactly two bindings, both on "Supply".
        Assert.Equal([(source, "Supply"), (clone, "Supply")],
            copiedView.GetPredefinedFacades<IProductInstanceUserDefinedLayer>().Select(l => (l.ProductInstanceId, l.LayerName)).OrderBy(l => l.ProductInstanceId == clone));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
