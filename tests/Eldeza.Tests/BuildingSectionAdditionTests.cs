/*
 * Checks that the add-construction command is registered, and what the construction commands do to
 * a product's tree once they are sent through a project's command client. Each test starts an
 * application on its own temporary folder, opens a project and makes a model product with
 * NewModelProduct. It then sends create and insert commands, and reads the product back through a
 * repository read connection to inspect its nested instances. AddRootSection sends the two
 * commands a root insertion needs, in order: the section must exist before it can be inserted.
 * Dispose removes the folder afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.CadCommands.Implementation.Project;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using ConstructionStrings = Eldeza.Constructions.Resources.Strings;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadConstructions.CadIntegration's add-construction command on the host's command table (Eldeza.CadCommands.Implementation's mapper) and, in an open project, the commands its
/// root dialog builds once the user confirms (the dialog is a WPF window, followed through its code here) answered by
/// Eldeza.Constructions.CommandHandlers's handlers through the command bus: a building section created, then inserted as the product's root construction;
/// inserted as a structure child, it needs a construction to hold it.
/// </summary>
public sealed class BuildingSectionAdditionTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test gets its own folder, named
    /// with the 32-digit "N" form of a fresh Guid.
    /// </summary>
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_building_section_created_and_inserted_as_a_product_s_root_is_in_the_model()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // Tuple equality matches the group and the name together, so the command must be on the
        // host's table under this exact group.
        Assert.Contains(application.Host.CadCommandManager.Commands, c => (c.Group, c.Name) == ("ELDEZA_COMMON", "ELDEZA_ADD_CONSTRUCTION"));
        // The project's providers are resolved from the project lifetime, and exactly one of them
        // may describe this command.
        Assert.Single(new Factory<IReadOnlyCollection<IConcurrentProjectDocumentCadCommandProvider>>().Create(project),
            p => p.CommandDescription.Name == "ELDEZA_ADD_CONSTRUCTION");
        var host = NewModelProduct(project);

        var section = await AddRootSection(project, host, "Section A");

        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProduct(host, out var hostProduct));
        // The root insertion leaves the host with exactly one nested instance, and that instance
        // points at the new section's model.
        var instance = Assert.Single(hostProduct.NestedInstances);
        Assert.Equal(section, instance.Product.Id.ModelId);
        // The composition cast exposes the predefined facade. Its name and number come from the
        // create command, with "1" taken from AddRootSection.
        Assert.True(((IReadOnlyProductInstanceComposition)instance.Product).TryGetPredefinedFacade<INewBuildingSection>(out var facade));
        Assert.Equal(("Section A", "1"), (facade.Name, facade.Number));
    }

    [Fact]
    public async Task A_second_root_construction_is_refused_and_the_product_keeps_its_one_tree()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var host = NewModelProduct(project);
        await AddRootSection(project, host, "Section A");
        // This section is created but not inserted. Its id is only used for the insertion that
        // must fail.
        var other = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.BuildingSection, "Section B", "2")));

        var refused = await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(host, other, TransformationMatrix.Identity));

        // A false result means the command failed, and errors then holds its messages.
        Assert.False(refused.TryGetFallibleCommandOutput(out var errors, out _));
        // Exactly one message is expected: the refusal because the product already has a tree.
        Assert.Equal([ConstructionStrings.RootConstructionCannotBeAddedToProductWithTree], errors);
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProduct(host, out var hostProduct));
        // The refused insertion leaves the first section as the host's only instance.
        Assert.Single(hostProduct.NestedInstances);
    }

    [Fact]
    public async Task A_construction_is_refused_as_a_structure_child_of_a_product_that_is_no_construction()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var host = NewModelProduct(project);
        var section = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.BuildingSection, "Section A", "1")));

        // The host is a plain model product with no construction families, so it cannot hold a
        // structure child whatever number and name are passed.
        var refused = await Client(project).ExecuteCommandAsync(
            new InsertConstructionAsStructureChildCommand(host, section, TransformationMatrix.Identity, "7", "Renamed"));

        Assert.False(refused.TryGetFallibleCommandOutput(out var errors, out _));
        Assert.Equal([ConstructionStrings.HostProductIsNotConstruction], errors);
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProduct(host, out var hostProduct));
        // After the refusal the host still has no instances.
        Assert.Empty(hostProduct.NestedInstances);
    }

    public void Dispose()
    {
        // A test that fails before the folder is created leaves nothing to delete, so the folder
        // is checked first.
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// The commands the root dialog hands the bus for a building section: its creation, then its insertion at the origin.
    /// </summary>
    private static async Task<ModelId> AddRootSection(IAsyncNestedLifetime project, ModelId host, string name)
    {
        // Every section made here gets the number "1". A second root section must therefore be
        // created directly, as the refusal test does.
        var section = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.BuildingSection, name, "1")));
        // The identity matrix places the section at the origin with unrotated axes.
        Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(host, section, TransformationMatrix.Identity)));
        return section;
    }
}
