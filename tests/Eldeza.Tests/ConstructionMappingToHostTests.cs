/*
 * Drives the construction mapping commands through the project's command client and checks both
 * the command results and the stored mappings. The helpers build a host whose root construction is
 * a new building section, components with a given root construction, and instances of a component
 * nested in the host. Each helper works through a command or its own repository transaction.
 * MappedConstruction reads back the construction an instance is mapped to. Client, Output and
 * NewModelProduct come from ProjectCommands through the static using.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Constructions;
using Eldeza.Constructions.ClientCommands.MapToConstruction;
using Eldeza.Constructions.Commands;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Constructions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using Xunit;
using ConstructionStrings = Eldeza.Constructions.Resources.Strings;
using static Eldeza.Tests.ProjectCommands;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.CadConstructions.CadIntegration's map command on the host's command table, and Eldeza.Constructions.Commands's mapping analysis, map-to-host and fix-mappings commands
/// through the project's command bus to Eldeza.Constructions.CommandHandlers's handlers (the command's dialog is a WPF window; its model, Eldeza.Constructions.ClientCommands's, is used
/// here): an instance of a component whose root construction is the host's construction product is offered that
/// construction and mapped to it; a mapping to another product's construction is refused; a fix keeps its removals
/// though no mapping succeeds.
/// </summary>
public sealed class ConstructionMappingToHostTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task The_map_command_s_analysis_offers_the_host_construction_and_the_instance_is_mapped_to_the_chosen_one()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        // The map command must be registered on the host's command table under this group and
        // name.
        Assert.Contains(application.Host.CadCommandManager.Commands, c => (c.Group, c.Name) == ("ELDEZA_COMMON", "ELDEZA_MAP_TO_CONSTRUCTION"));
        var (host, hostRoot, section) = await NewHostWithRoot(project);
        // The component's root is the same section product as the host's root, so the host's root
        // is a valid candidate.
        var instance = NewInstanceOf(project, host, await NewComponentWithRoot(project, section));

        // What Eldeza.CadConstructions.CadIntegration's map command does around its dialog: the analysis, the dialog's model, the user's pick, the mapping.
        var analysis = Output(await Client(project).ExecuteCommandAsync(new AnalyzeConstructionMappingCommand(instance)));
        var model = new MapToConstructionModel(instance, analysis);
        // Stands in for the user's pick. Assert.Single fails if no candidate or more than one
        // candidate carries the host root's id.
        model.Choice.SelectedCandidate = Assert.Single(analysis.MappingCandidates.AsReadOnly(), c => c.ConstructionId == hostRoot);
        var result = await Client(project).ExecuteCommandAsync(new MapToHostConstructionCommand(model.BuildMapping()));

        // On failure, the command's errors are joined with "; " into the assertion message.
        Assert.True(result.TryGetFallibleCommandOutput(out var errors, out _), string.Join("; ", errors));
        Assert.Equal(hostRoot, MappedConstruction(project, host, instance));
    }

    [Fact]
    public async Task A_mapping_to_a_construction_of_another_product_is_refused_and_nothing_is_mapped()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (host, hostRoot, _) = await NewHostWithRoot(project);
        // A second section product ("Section B", "2") separate from the host's "Section A".
        var other = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.BuildingSection, "Section B", "2")));
        // The component's root is the other section, so the host's root belongs to a different
        // construction product.
        var instance = NewInstanceOf(project, host, await NewComponentWithRoot(project, other));

        // The mapping is built directly, without an analysis, and carries no nested binding
        // targets or removals.
        var refused = await Client(project).ExecuteCommandAsync(new MapToHostConstructionCommand(Mapping(instance, hostRoot)));

        Assert.False(refused.TryGetFallibleCommandOutput(out var errors, out _));
        // The single expected error is the product mismatch message.
        Assert.Equal([ConstructionStrings.MappingTargetProductMismatch], errors);
        // An unmapped instance reads as ProductInstanceId.Empty, because MappedConstruction
        // returns the out value whatever the lookup returns.
        Assert.Equal(ProductInstanceId.Empty, MappedConstruction(project, host, instance));
    }

    [Fact]
    public async Task A_fix_keeps_its_removals_when_no_mapping_succeeds_and_reports_the_failed_mapping()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var (host, hostRoot, _) = await NewHostWithRoot(project);
        var other = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.BuildingSection, "Section B", "2")));
        var component = await NewComponentWithRoot(project, other);
        // Both instances are of the same component. One is only removed, and the other's mapping
        // to the host root is a product mismatch.
        var toRemove = NewInstanceOf(project, host, component);
        var toMap = NewInstanceOf(project, host, component);
        var builder = new FixConstructionMappingsCommand.Builder(host);
        builder.AddInstanceToRemove(toRemove);
        builder.AddMapping(Mapping(toMap, hostRoot));

        var result = await Client(project).ExecuteCommandAsync(builder.Build());

        // The fix still reports an output, even though its mapping failed.
        Assert.True(result.TryGetFallibleCommandOutput(out var errors, out _));
        // Contains is used because the error only has to include the mismatch message.
        Assert.Contains(errors, e => e.Contains(ConstructionStrings.MappingTargetProductMismatch));
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProduct(host, out var hostProduct));
        // The removal was kept, and the instance whose mapping failed is still nested in the host.
        Assert.False(hostProduct.TryGetDirectNestedInstance(toRemove.DataObjectId, out _));
        Assert.True(hostProduct.TryGetDirectNestedInstance(toMap.DataObjectId, out _));
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }

    /// <summary>
    /// Builds a mapping of an instance to a construction with empty nested binding targets and
    /// removals.
    /// </summary>
    private static InstanceConstructionMapping Mapping(ProductInstanceId instance, ProductInstanceId construction) =>
        new(instance, construction,
            new NestedConstructionBindingTargets(ConstantList<NestedConstructionBindingTarget>.Empty),
            new NestedConstructionBindingRemovals(ConstantList<ProductInstanceId>.Empty));

    /// <summary>
    /// A host product with a building section as its root construction: the host, the root's id and the section product.
    /// </summary>
    private static async Task<(ModelId Host, ProductInstanceId Root, ModelId Section)> NewHostWithRoot(IAsyncNestedLifetime project)
    {
        var host = NewModelProduct(project);
        var section = Output(await Client(project).ExecuteCommandAsync(new CreateConstructionCommand(ConstructionKind.BuildingSection, "Section A", "1")));
        Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(host, section, TransformationMatrix.Identity)));
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProduct(host, out var hostProduct));
        // The host's only nested instance is the root that was just inserted.
        return (host, Assert.Single(hostProduct.NestedInstances).Id, section);
    }

    private static async Task<ModelId> NewComponentWithRoot(IAsyncNestedLifetime project, ModelId construction)
    {
        var component = NewModelProduct(project);
        Output(await Client(project).ExecuteCommandAsync(new InsertRootConstructionCommand(component, construction, TransformationMatrix.Identity)));
        return component;
    }

    /// <summary>
    /// Nests the component in the host inside a raw repository transaction, bypassing the commands,
    /// so the new instance starts without a mapping. ConstructionProblemsFixTests also uses it.
    /// </summary>
    internal static ProductInstanceId NewInstanceOf(IAsyncNestedLifetime project, ModelId host, ModelId component)
    {
        ProductInstanceId id = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            Assert.True(access.TryGetProduct(host, out var hostProduct));
            Assert.True(access.TryGetProduct(component, out var componentProduct));
            id = hostProduct.NewProductInstance(componentProduct).Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        return id;
    }

    /// <summary>
    /// Looks the instance up among the host's direct nested instances by its data object id, then
    /// reads its mapping.
    /// </summary>
    internal static ProductInstanceId MappedConstruction(IAsyncNestedLifetime project, ModelId host, ProductInstanceId instance)
    {
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.True(read.TryGetProduct(host, out var hostProduct));
        Assert.True(hostProduct.TryGetDirectNestedInstance(instance.DataObjectId, out var mapped));
        // The lookup's bool is ignored. Callers compare the out value, and an unmapped instance
        // reads as Empty.
        ConstructionMappings.TryGetConstructionFromMapping(mapped, out var construction);
        return construction;
    }
}
