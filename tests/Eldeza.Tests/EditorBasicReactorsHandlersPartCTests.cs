/*
 * Tests that start an application on a temporary data folder, open a project in it, build products
 * through repository transactions, send insert, move, view copy, clear-value and reference
 * document commands through the command client, and then read the outcome back through a read
 * connection. Each test makes its own application, project, repository and client. NewProducts and
 * Shift build the shared fixture data and transformations. Positions are read with
 * EditorBasicReactorsHandlersPartBTests.Transformation. Dispose deletes the folder afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.Editor.Basic.Events.InsertProductInstance;
using Eldeza.Editor.Basic.Events.Moving;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ViewDocuments;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;
using RepositoryCommandsStrings = Eldeza.RepositoryCommands.Base.Resources.Strings;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Editor.Basic.Reactors's insert and move handlers (InsertProductInstance/, Moving/) answering the command bus of a project opened in
/// the started application: a product instance inserted into a product's view, then moved; an insertion of a missing
/// product and a mirroring move are refused and leave the product as it was.
/// </summary>
public sealed class EditorBasicReactorsHandlersPartCTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so each test gets its own folder. The "N"
    /// format gives 32 hex digits with no hyphens.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The translations add up: the insertion at (2, 3, 0) followed by a move of (1, 1, 1) must
    /// leave the instance at (2+1, 3+1, 0+1) = (3, 4, 1). Only the translation is compared, not the
    /// axes.
    /// </summary>
    [Fact]
    public async Task A_product_instance_inserted_through_the_command_bus_is_moved()
    {
        // The using declarations are disposed in reverse order, so the project is disposed
        // asynchronously before the application.
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // Gives the destination product with its dwg view, plus a fan product that carries an
        // ISpaceGraphicModel family.
        var (destination, fan, view) = NewProducts(repository);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        // The fan is inserted into the destination's view at (2, 3, 0) with unmirrored axes.
        // WaitAsync throws a TimeoutException after 30 seconds, so a command that never answers
        // fails the test instead of hanging it.
        var inserted = await client.ExecuteCommandAsync(new InsertProductInstanceCommand(fan, destination,
                Shift(2, 3, 0, xAxis: 1), view, true, InsertionDetails.Empty)).WaitAsync(TimeSpan.FromSeconds(30));
        // Any error reported by the command goes to the callback, and Assert.Fail turns it into a
        // test failure carrying the message. On success the output is the new instance's id.
        Assert.True(inserted.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out ProductInstanceId instance));
        // The move list holds one entry. The cast turns the TransformationMatrix into the struct
        // form that the event args take.
        var moved = await client.ExecuteCommandAsync(new MoveSpaceObjectCommand(ConstantList.Create(
                new MoveSpaceObjectEventArgs(new ProductInstanceOrFamilyId(instance), (TransformationMatrixStruct)Shift(1, 1, 1, xAxis: 1)))))
            .WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(moved.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        // The expected (3, 4, 1) is the sum of the insertion and move translations.
        Assert.Equal(Shift(3, 4, 1, xAxis: 1).Translation, EditorBasicReactorsHandlersPartBTests.Transformation(repository, instance).Translation);
    }

    [Fact]
    public async Task An_insertion_of_a_missing_product_and_a_mirroring_move_are_refused_and_change_nothing()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var (destination, fan, view) = NewProducts(repository);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var inserted = await client.ExecuteCommandAsync(new InsertProductInstanceCommand(fan, destination,
            Shift(2, 3, 0, xAxis: 1), view, false, InsertionDetails.Empty)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(inserted.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out ProductInstanceId instance));
        // Collects the messages of both refused commands in the order the results are handled
        // below.
        var errors = new List<string>();

        // A freshly generated ModelId names no product in the repository.
        var missing = await client.ExecuteCommandAsync(new InsertProductInstanceCommand(new ModelId(Guid.NewGuid()), destination,
            Shift(0, 0, 0, xAxis: 1), view, false, InsertionDetails.Empty)).WaitAsync(TimeSpan.FromSeconds(30));
        // An X axis of -1 with the Y and Z unit axes gives a left-handed basis, which is a
        // mirroring transformation. This move is expected to be refused.
        var mirrored = await client.ExecuteCommandAsync(new MoveSpaceObjectCommand(ConstantList.Create(
                new MoveSpaceObjectEventArgs(new ProductInstanceOrFamilyId(instance), (TransformationMatrixStruct)Shift(1, 1, 1, xAxis: -1)))))
            .WaitAsync(TimeSpan.FromSeconds(30));

        // Handling `missing` before `mirrored` fixes the order of the two messages in `errors`.
        Assert.False(missing.TryGetAndHandleCommandOutput(errors.Add, out ProductInstanceId _));
        Assert.False(mirrored.TryGetAndHandleCommandOutput(errors.Add, out EmptyOutput _));
        // The expected move message is built from an empty MoveSpaceObjectCommand, used only to
        // read the command's Name.
        Assert.Equal([RepositoryCommandsStrings.CannotAccessProduct,
            Strings.CommandWasNotExecutedForAllObjects(new MoveSpaceObjectCommand(ConstantList.Create<MoveSpaceObjectEventArgs>()).Name, Strings.InvalidTransformation)], errors);
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(destination, out var product));
        // The destination still holds only the first instance, so the refused insertion added
        // nothing.
        Assert.Equal([instance], product.NestedInstances.Select(nested => nested.Id));
        // The translation is still the inserted (2, 3, 0), so the mirrored move changed nothing.
        Assert.Equal(Shift(2, 3, 0, xAxis: 1).Translation, EditorBasicReactorsHandlersPartBTests.Transformation(repository, instance).Translation);
    }

    [Fact]
    public async Task A_view_copied_through_the_command_bus_is_added_with_the_copy_postfix_and_its_own_drawing_file()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ViewId view = default;
        // Builds one product with a dwg view that carries both view parameter families and a view
        // path named "Plan".
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            var dwgView = product.NewView<IProductSpaceDwgView>();
            // && stops at the first failed addition, and the assertion then fails.
            Assert.True(dwgView.TryAddPredefinedFamily<IDwgViewParameters>(out _) && dwgView.TryAddPredefinedFamily<ISpaceDwgViewParameters>(out _));
            Assert.True(dwgView.TryAddPredefinedFamily<IViewPath>(out var path));
            path.EditableFacade().SetProperty(p => p.ViewName, "Plan");
            // The lambda assigns the captured local, so the view id is available after the
            // transaction.
            view = dwgView.Id;
        }, TransactionDescription.AddingProduct));

        // The command result is not inspected. The test judges the copy only by what the
        // repository holds afterwards.
        await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(new CopyViewCommand(view))
            .WaitAsync(TimeSpan.FromSeconds(30));

        using var read = repository.ReadConnection(false);
        // The copy is looked up in the same product that owns the original view.
        Assert.True(read.TryGetProduct(view.DataObjectId.ModelId, out var copied));
        // GetPredefinedFacadeOrThrow throws for any view that lacks either family, so the copy
        // must carry a view path and dwg parameters too.
        var views = copied.ModelViewsRead.Select(v => (v.GetPredefinedFacadeOrThrow<IViewPath>().ViewName, v.GetPredefinedFacadeOrThrow<IDwgViewParameters>().DwgFileName)).ToArray();
        // Sorting makes the check independent of view order. "Plan" sorts first because it is a
        // prefix of the copy's name. Comparing two names also requires exactly two views.
        Assert.Equal(["Plan", "Plan - " + Strings.CopyPostfix], views.Select(v => v.ViewName).Order());
        // The two views must point to different drawing files.
        Assert.NotEqual(views[0].DwgFileName, views[1].DwgFileName);
    }

    [Fact]
    public async Task A_cleared_instance_value_reads_the_value_the_instance_had_before_it_was_set()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var (destination, fan, view) = NewProducts(repository);
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var inserted = await client.ExecuteCommandAsync(new InsertProductInstanceCommand(fan, destination,
            Shift(2, 3, 0, xAxis: 1), view, false, InsertionDetails.Empty)).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(inserted.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out ProductInstanceId instance));
        // The family id is read in its own block, so this read connection is closed before the
        // command is sent.
        FamilyId family = default;
        using (var read = repository.ReadConnection(false))
        {
            Assert.True(read.TryGetProductInstance(instance, out var placed));
            family = placed.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Id;
        }

        // The result is not checked. The test relies on the transformation read afterwards.
        await client.ExecuteCommandAsync(new ClearInstanceValueCommand([family], new DataValueFieldId("Transformation")))
            .WaitAsync(TimeSpan.FromSeconds(30));

        // After the insertion at (2, 3, 0) is cleared, the translation must equal the identity's.
        Assert.Equal(TransformationMatrix.Identity.Translation, EditorBasicReactorsHandlersPartBTests.Transformation(repository, instance).Translation);
    }

    [Fact]
    public async Task A_reference_document_is_removed_from_its_documentation_set_and_refused_by_another_product()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ModelId set = default, other = default;
        // `set` carries a documentation set family and one reference document view. `other` is a
        // bare product.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var setProduct = access.NewProduct();
            setProduct.AddFamilyOrThrow<IDocumentationSet>();
            setProduct.NewView<IReferenceDocumentView>().AddPredefinedFamilyOrThrow<IReferenceDocument>();
            (set, other) = (setProduct.Id.ModelId, access.NewProduct().Id.ModelId);
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var errors = new List<string>();

        // The addition goes to the product without a documentation set, so it is expected to be
        // refused.
        var refused = await client.ExecuteCommandAsync(new AddReferenceDocumentCommand(other, "GOST 2", "Fans")).WaitAsync(TimeSpan.FromSeconds(30));
        // Single requires `set` to hold exactly one reference document view at this point.
        await client.ExecuteCommandAsync(new RemoveReferenceDocumentCommand(ReferenceDocuments(repository, set).Single())).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.False(refused.TryGetAndHandleCommandOutput(errors.Add, out EmptyOutput _));
        Assert.Equal([Strings.DocumentCanBeAddedOnlyToDocumentationSet], errors);
        // Both products end without reference document views: the removal emptied `set`, and the
        // refused addition created none in `other`.
        Assert.Empty(ReferenceDocuments(repository, set));
        Assert.Empty(ReferenceDocuments(repository, other));
    }

    /// <summary>
    /// Returns the ids of the product's views that contain an IReferenceDocument family. It asserts
    /// that the product exists.
    /// </summary>
    private static ViewId[] ReferenceDocuments(IConcurrentRepository repository, ModelId product)
    {
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetProduct(product, out var found));
        return found.ModelViewsRead.Where(v => v.ContainsPredefinedFamilies<IReferenceDocument>()).Select(v => v.Id).ToArray();
    }

    /// <summary>
    /// Creates a destination product with one dwg view and a separate fan product with an
    /// ISpaceGraphicModel family, in one transaction. It returns their ids.
    /// </summary>
    private static (ModelId Destination, ModelId Fan, ViewId View) NewProducts(IConcurrentRepository repository)
    {
        ModelId destination = default, fan = default;
        ViewId view = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            view = product.NewView<IProductSpaceDwgView>().Id;
            var fanProduct = access.NewProduct();
            fanProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            (destination, fan) = (product.Id.ModelId, fanProduct.Id.ModelId);
        }, TransactionDescription.AddingProduct));
        return (destination, fan, view);
    }

    /// <summary>
    /// Builds a matrix translated by (x, y, z) metres, with the X axis scaled by xAxis and unit Y
    /// and Z axes. For example, Shift(1, 1, 1, xAxis: -1) is a move of one metre on each axis with
    /// the X axis flipped.
    /// </summary>
    internal static TransformationMatrix Shift(double x, double y, double z, double xAxis)
    {
        var translation = new Position3D(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(z));
        var (xVector, yVector, zVector) = (new Vector3(xAxis, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1));
        return new TransformationMatrix(in translation, in xVector, in yVector, in zVector);
    }

    /// <summary>
    /// The folder is deleted only if it exists, because it may never have been created.
    /// </summary>
    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
