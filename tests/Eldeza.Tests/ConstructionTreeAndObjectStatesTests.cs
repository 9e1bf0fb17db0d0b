/*
 * Sends the construction tree and object states query through the project's command client for two
 * models. The first is a product created empty in a transaction. The second is a random model id
 * with no product in the repository. Each call is awaited for at most 30 seconds. The first must
 * answer with data marking the tree's absence. The second must answer with an output whose data
 * lookup fails with exactly the host access error.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Constructions.CommandHandlers.Resources;
using Eldeza.Constructions.Commands;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.Constructions.CommandHandlers's construction tree and object states query (what Eldeza.CadConstructions.CadIntegration's bind command asks before it offers a construction), answered
/// through the project's command bus.
/// </summary>
public sealed class ConstructionTreeAndObjectStatesTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_product_without_a_construction_tree_is_answered_with_the_tree_s_absence_and_a_product_not_in_the_repository_is_refused()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        ModelId room = default;
        // The new product gets nothing added, so it has no construction tree.
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access => room = access.NewProduct().Id.ModelId,
            TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

        // The query asks about no objects. WaitAsync throws a TimeoutException if no answer comes
        // within 30 seconds.
        var answered = await client.ExecuteCommandAsync(new SelectConstructionTreeAndObjectStatesCommand(room, ConstantSet.Create<ProductInstanceId>()))
            .WaitAsync(TimeSpan.FromSeconds(30));
        // A fresh Guid names a model that is not in the repository.
        var refused = await client.ExecuteCommandAsync(new SelectConstructionTreeAndObjectStatesCommand(new ModelId(Guid.NewGuid()),
            ConstantSet.Create<ProductInstanceId>())).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(answered.TryGetOutput(out var output));
        Assert.True(output.TryGetData(out var states, out _));
        Assert.True(states.TryGetTreeAbsence(out _));
        // The refusal still arrives as an output; the failure only shows when its data is read.
        Assert.True(refused.TryGetOutput(out var refusal));
        Assert.False(refusal.TryGetData(out _, out var errors));
        Assert.Equal([Strings.CannotAccessHostProduct], errors);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
