/*
 * Runs a move through the started application's command bus. Each test opens a project in its own
 * temporary data folder, creates a turned damper and an element graphic symbol tied to it in one
 * transaction, sends a MoveSpaceObjectCommand through the commands client and reads the stored
 * transformations back. Positions are compared in metres after rounding, and Dispose removes the
 * data folder.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Moving;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.SpaceModel;
using Eldeza.ModelsRepository.Views;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// An element's graphic symbol moved through the command bus of a project opened in the started application: Eldeza.Editor.Basic.Reactors's move
/// handler orders the moved objects by Eldeza.ServerUtils's dependency providers and hands the symbol to Eldeza.ServerUtils's element graphic symbol
/// transformer, which keeps the symbol's transformation relative to its element's placement.
/// </summary>
public sealed class GraphicSymbolMoveTests : IDisposable
{
    /// <summary>
    /// A fresh Guid in N form per test class instance, so no two tests share a data folder.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task An_element_moved_with_its_graphic_symbol_keeps_the_symbol_in_its_place_relative_to_the_element()
    {
        // Declared before the project, so the project is disposed first and the application after
        // it.
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var (damper, symbol) = NewDamperWithSymbol(repository);

        // Both objects move by the same shift within one command.
        var moved = await Move(project, (new ProductInstanceOrFamilyId(damper), Shift(1, 1, 0)), (new ProductInstanceOrFamilyId(symbol), Shift(1, 1, 0)));

        Assert.True(moved.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        // The damper goes from (0, 3) to (1, 4), while the symbol stays at (0.5, 0) because its
        // transformation is held relative to the damper.
        AssertAt(1, 4, EditorBasicReactorsHandlersPartBTests.Transformation(repository, damper));
        AssertAt(0.5, 0, SymbolTransformation(repository, symbol));
    }

    [Fact]
    public async Task A_graphic_symbol_moved_alone_takes_the_move_in_its_element_s_turned_frame()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        var (damper, symbol) = NewDamperWithSymbol(repository);

        var moved = await Move(project, (new ProductInstanceOrFamilyId(symbol), Shift(1, 0, 0)));

        // The damper is turned a quarter about Z: a move along world X is a move along its -Y.
        Assert.True(moved.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
        // Only the symbol was in the command, so the damper stays where it was placed.
        AssertAt(0, 3, EditorBasicReactorsHandlersPartBTests.Transformation(repository, damper));
        // World (1, 0) is (0, -1) in the damper's frame, since its Y axis lies along world -X;
        // added to (0.5, 0) that gives (0.5, -1).
        AssertAt(0.5, -1, SymbolTransformation(repository, symbol));
    }

    /// <summary>
    /// A damper instance at (0, 3) turned a quarter about Z in a product with a view, and its element graphic symbol on the
    /// view, half a metre along the damper's own X.
    /// </summary>
    private static (ProductInstanceId Damper, FamilyId Symbol) NewDamperWithSymbol(IConcurrentRepository repository)
    {
        // Set inside the transaction callback; they keep their defaults if the callback doesn't
        // run, which the assertion on the transaction's result guards.
        ProductInstanceId damper = default;
        FamilyId symbol = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewNamedProduct("Supply", null);
            var view = ViewEntitiesPasteTests.NewSpaceView(product, "View1");
            var damperProduct = access.NewNamedProduct("Damper", null);
            damperProduct.AddFamilyOrThrow<ISpaceGraphicModel>();
            var instance = product.NewProductInstance(damperProduct);
            // Origin (0, 3), with the damper's X along world Y and its Y along world -X.
            instance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().EditableFacade().SetProperty(model => model.Transformation,
                new TransformationMatrix(At(0, 3), Vector3.YAxis, -Vector3.XAxis, Vector3.ZAxis));
            damper = instance.Id;
            // The symbol is a family of the view, not of the damper; HiddenObjectId is what ties
            // it to the damper.
            var family = ((IProductView)view).AddPredefinedFamily<IElementGraphicSymbol>();
            family.EditableFacade().SetProperty(s => s.HiddenObjectId, damper)
                .SetProperty(s => s.Transformation, EditorBasicReactorsHandlersPartCTests.Shift(0.5, 0, 0, xAxis: 1));
            symbol = family.Id;
        }, TransactionDescription.AddingGraphicObject));
        return (damper, symbol);
    }

    /// <summary>
    /// All pairs go into one command, one MoveSpaceObjectEventArgs each; WaitAsync turns a command
    /// that hangs into a TimeoutException after 30 seconds.
    /// </summary>
    private static async Task<ICommandResult<IFallibleCommandOutput<EmptyOutput>>> Move(IAsyncNestedLifetime project,
        params (ProductInstanceOrFamilyId Id, TransformationMatrixStruct By)[] moves) =>
        await new Factory<IConcurrentRepositoryCommandsClient>().Create(project).ExecuteCommandAsync(new MoveSpaceObjectCommand(
            moves.ToConstantList(move => new MoveSpaceObjectEventArgs(move.Id, move.By)))).WaitAsync(TimeSpan.FromSeconds(30));

    private static TransformationMatrix SymbolTransformation(IConcurrentRepository repository, FamilyId symbol)
    {
        // The read connection is disposed when the method returns, after the transformation has
        // been taken.
        using var read = repository.ReadConnection(false);
        Assert.True(read.TryGetPredefinedFamily(symbol, out var family));
        return family.AsPredefined<IElementGraphicSymbol>().Facade().Transformation;
    }

    /// <summary>
    /// Cast because MoveSpaceObjectEventArgs takes the struct form.
    /// </summary>
    private static TransformationMatrixStruct Shift(double x, double y, double z) =>
        (TransformationMatrixStruct)EditorBasicReactorsHandlersPartCTests.Shift(x, y, z, xAxis: 1);

    private static void AssertAt(double x, double y, TransformationMatrix transformation)
    {
        var at = transformation.Translation;
        // Each coordinate is rounded to nine decimals so the rotation's floating error doesn't
        // fail the comparison; Z must always come out as zero.
        Assert.Equal((x, y, 0), (Math.Round(Meter.ValueInMeter(at.X), 9), Math.Round(Meter.ValueInMeter(at.Y), 9), Math.Round(Meter.ValueInMeter(at.Z), 9)));
    }

    private static Position3D At(double x, double y) => new(Meter.FromMeter(x), Meter.FromMeter(y), Meter.FromMeter(0));

    public void Dispose()
    {
        // The existence check keeps Dispose from acting on a folder that was never created.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
