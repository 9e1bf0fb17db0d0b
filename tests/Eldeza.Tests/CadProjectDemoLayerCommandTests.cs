/*
 * Runs two end-to-end tests against a started application and an opened project, both kept in a
 * temporary data folder for each test. The first test uses helpers from the insert command tests
 * to place and draw a product instance, then selects the instance's drawn entity. It pushes layer
 * parameters and types the set layer and reset layer commands, polling the view's stored layers
 * after each one. The second test writes two static graphics into the repository, sends a colour
 * change through the repository command client, and reads the colours back. Dispose deletes the
 * folder.
 */
using System;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Eldeza.CadContextMenu.MenuCommandParameters;
using Eldeza.CadPlatform;
using Eldeza.CadProjectDemo.Commands.Layers;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Stamps;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.AssociativityObjectTransformation;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.CadViewEntities.Layers;
using Eldeza.Container;
using Color = Eldeza.CommonValueObjects.Color;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.PropertyChanging;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Views;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using static Prisarix.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadProjectDemo.Commands's layer commands typed on the host in a view's drawing opened as the program opens it, on a product instance the
/// program drew there: the layer chosen in the context menu is sent
/// through the command bus to Eldeza.Editor.Basic.Reactors's handler, and the view keeps it for the instance until the reset command; the colour
/// command's change (its dialog is WPF, followed through its code) answered by Eldeza.Editor.Basic.Reactors's handler through the command bus.
/// </summary>
public sealed class CadProjectDemoLayerCommandTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every Fact gets its own fresh folder,
    /// which Dispose removes.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_layer_chosen_for_a_selected_instance_is_kept_by_the_view_until_the_reset_command()
    {
        // Both using declarations are disposed in reverse order when the method ends, so the
        // project is closed before the application.
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (parameters, component) = CadProjectDemoInsertCommandTests.OpenViewAndComponent(application, project);
        var (instance, entityId) = CadProjectDemoInsertCommandTests.PlaceAndDraw(application, project, parameters, component);
        // The drawn entity goes into the document's selection set, with no subentity paths, before
        // any command is typed.
        parameters.Document.SelectionSetManager.SetSelectionSet(new SelectionSet([new SelectionItem(entityId, ImmutableList<FullSubentityPath>.Empty)]));
        var repository = new Factory<IConcurrentRepository>().Create(project);

        // The parameters are pushed before the command is typed, as a context menu choice would
        // be: layer "Ducts" with a true flag.
        new Factory<IConcurrentMenuCommandParametersManager>().Create(project).PushParameters(new SetProductInstancesLayerCadCommandParameters("Ducts", true));
        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_SET_LAYER", parameters.Document);
        // The list pattern [var set] only matches exactly one entry, so zero or several stored
        // layers keep the poll going. That one entry must pair this instance with "Ducts".
        await Poll.Until(() => CadContextMenuTests.Layers(repository, parameters.ViewId) is [var set] && set == (instance.AsUntyped(), "Ducts"));

        CadProjectDemoInsertCommandTests.TypeOnHost(application, "ELDEZA_RESET_LAYER", parameters.Document);
        // After the reset the view must hold no layer pairs at all, not merely a different one.
        await Poll.Until(() => CadContextMenuTests.Layers(repository, parameters.ViewId).Length == 0);
        // Close returns whether the host closed the document, and the test asserts that it did.
        Assert.True(application.Host.DocManager.Close(parameters.Document));
    }

    [Fact]
    public async Task The_colour_change_sent_through_the_command_bus_recolours_the_products_whose_colour_matches_the_old_one()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        // A single transaction adds two products with static graphics whose colours differ only in
        // their first component: 10 against 40.
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            access.NewProduct().AddFamilyOrThrow<IStaticGraphic>().EditableFacade().SetProperty(g => g.Color, Color.FromSRgb(10, 20, 30, 255));
            access.NewProduct().AddFamilyOrThrow<IStaticGraphic>().EditableFacade().SetProperty(g => g.Color, Color.FromSRgb(40, 20, 30, 255));
        }, TransactionDescription.AddingProduct));

        // The old colour query sets only its first value (10) and the new one only its second
        // (99). WaitAsync throws a TimeoutException if no answer comes within 30 seconds.
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new ChangeColorCommand(new ColorQuery(10, null, null, null, null), new ColorQuery(null, 99, null, null, null))).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(result.TryGetOutput(out var output));
        // The output is compared as a whole against the pair (1, 1). Only one of the two products
        // matches the old query.
        Assert.Equal(new ChangeColorCommandResult(1, 1), output);
        using var read = repository.ReadConnection();
        // Worked example: (10, 20, 30) matches on its first value and takes 99 as its second,
        // giving (10, 99, 30). (40, 20, 30) does not match and stays as it is. Sorting by red
        // makes the check independent of the order GetProducts returns.
        Assert.Equal([Color.FromSRgb(10, 99, 30, 255), Color.FromSRgb(40, 20, 30, 255)],
            read.GetProducts().Select(p => ((IReadOnlyProductInstanceComposition)p).GetPredefinedFacadeOrThrow<IStaticGraphic>().Color).OrderBy(c => c.Red));
    }

    public void Dispose()
    {
        // The folder is only deleted if it exists, so DeleteDataFolder is never called on a path
        // that was not created.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
