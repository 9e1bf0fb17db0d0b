/*
 * Tests that type project commands on the host's command table for a project opened in a fresh
 * data folder and then wait, through Poll.Whether, for their effects. Undo and redo are checked by
 * whether a placed instance can be read from the repository, and a redo with nothing left is
 * checked through the message in the host's transcript. The debug switches are typed through
 * CadProjectDemoInsertCommandTests' helpers in a view's drawing; the test then checks the debug
 * drawing configurator's settings and the strings sent to that document.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadViewEntities.DebugDrawing;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's project commands run from the host's command table (Eldeza.CadCommands.Implementation's mapper) in a project opened on the host stand-in:
/// undo and redo of a placed instance; the debug drawing switches typed in a view's drawing opened as the program opens
/// it, with the view's data Eldeza.CadCommands.Implementation's parameters provider gives. (Prompts are answered in CadProjectDemoInsertCommandTests.)
/// </summary>
public sealed class CadProjectDemoCommandsTests : IDisposable
{
    private const string Group = "ELDEZA_COMMON";
    /// <summary>
    /// The string each debug switch is expected to send to its document, with the newline that ends
    /// the command line.
    /// </summary>
    private const string Regen = "_REGEN\n";
    /// <summary>
    /// A fresh folder for each test instance; Dispose deletes it.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_placed_instance_is_taken_away_by_the_undo_command_and_back_by_the_redo_command_and_a_second_redo_prints_the_handler_s_error()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ProductInstanceId placed = default;
        // A product with a space graphic model, instanced under a second new product, is the step
        // the undo command removes.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            product.AddFamilyOrThrow<ISpaceGraphicModel>();
            placed = access.NewProduct().NewProductInstance(product).Id;
        }, TransactionDescription.AddingProduct));
        var host = application.Host;
        // A plain drawing, not a view's, is enough for undo and redo.
        var document = host.DocManager.Open("Drawing1.dwg");

        // Each command's result is waited for before the next is typed, so undo and redo run in
        // order.
        host.CadCommandManager.Invoke(Group, "Eldeza_UNDO", host.CreateEnvironment(), document);
        var afterUndo = await Poll.Whether(() => !Exists(repository, placed));
        host.CadCommandManager.Invoke(Group, "Eldeza_REDO", host.CreateEnvironment(), document);
        var afterRedo = await Poll.Whether(() => Exists(repository, placed));
        // With nothing left to redo, this second redo is checked only by the message it prints.
        host.CadCommandManager.Invoke(Group, "Eldeza_REDO", host.CreateEnvironment(), document);

        Assert.Equal((true, true), (afterUndo, afterRedo));
        // The handler's error reaches the transcript asynchronously, so it is polled.
        Assert.True(await Poll.Whether(() => host.InputManager.Transcript.Contains(Strings.NothingToRedo)));
    }

    [Fact]
    public async Task The_debug_switches_typed_on_a_view_s_drawing_flip_the_project_s_drawing_settings_each_time_and_queue_a_regen()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, _) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        var host = application.Host;
        var configurator = new Factory<IConcurrentDebugDrawingConfigurator>().Create(project);
        // The initial values are recorded, so the check holds whatever the defaults are.
        var (normals, boxes) = (configurator.NormalDrawingSettings.ShowNormals, configurator.ShowBoundingBoxes);
        // Only strings sent after this count belong to the switches.
        var sentBefore = host.DocManager.SentStrings.Count;

        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_TOGGLE_DEBUG_NORMALS", parameters.Document);
        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_TOGGLE_DEBUG_BOUNDING_BOXES", parameters.Document);
        // Normals are switched twice and return to their start; bounding boxes are switched once
        // and flip.
        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_TOGGLE_DEBUG_NORMALS", parameters.Document);

        // One string per switch, so three in all for this document.
        Assert.True(await Poll.Whether(() => host.DocManager.SentStrings.Skip(sentBefore).Count(s => s.Document == parameters.Document) == 3));
        Assert.Equal((normals, !boxes), (configurator.NormalDrawingSettings.ShowNormals, configurator.ShowBoundingBoxes));
        // Every switch sends a regen: three in all.
        Assert.Equal([Regen, Regen, Regen], host.DocManager.SentStrings.Skip(sentBefore).Where(s => s.Document == parameters.Document).Select(s => s.String));
        Assert.True(host.DocManager.Close(parameters.Document));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// True when the instance can still be read from the repository.
    /// </summary>
    private static bool Exists(IConcurrentRepository repository, ProductInstanceId id)
    {
        using var read = repository.ReadConnection(false);
        return read.TryGetProductInstance(id, out _);
    }
}
