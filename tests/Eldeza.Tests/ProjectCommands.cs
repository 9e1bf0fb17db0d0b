using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Eldeza.Container;
using Eldeza.Container.Implementation;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Commands handed to a project's command bus as its clients hand them, and the model products they work on (taken in
/// with <c>using static</c>).
/// </summary>
internal static class ProjectCommands
{
    /// <summary>
    /// The project's repository commands client.
    /// </summary>
    public static IConcurrentRepositoryCommandsClient Client(IAsyncNestedLifetime project) =>
        new Factory<IConcurrentRepositoryCommandsClient>().Create(project);

    /// <summary>
    /// The output of a command that must succeed; fails the test with the command's errors otherwise.
    /// </summary>
    public static T Output<T>(ICommandResult<IFallibleCommandOutput<T>> result)
    {
        Assert.True(result.TryGetFallibleCommandOutput(out var errors, out var output), string.Join("; ", errors));
        return output;
    }

    /// <summary>
    /// Hands the command to the project's command bus and gives the errors it ends with (none when it succeeds); fails
    /// the test when the command does not end within 30 s.
    /// </summary>
    public static async Task<List<string>> Send(IAsyncNestedLifetime project, IFallibleRepositoryCommand<EmptyOutput> command)
    {
        var result = await Client(project).ExecuteCommandAsync(command).WaitAsync(TimeSpan.FromSeconds(30));
        var errors = new List<string>();
        result.TryGetAndHandleCommandOutput(errors.Add, out EmptyOutput _);
        return errors;
    }

    /// <summary>
    /// Hands the command to the client and fails the test with its errors unless it succeeds within 30 s.
    /// </summary>
    public static async Task SendSucceeding(IConcurrentRepositoryCommandsClient client, IFallibleRepositoryCommand<EmptyOutput> command)
    {
        var result = await client.ExecuteCommandAsync(command).WaitAsync(TimeSpan.FromSeconds(30));
        Assert.True(result.TryGetAndHandleCommandOutput(error => Assert.Fail(error), out EmptyOutput _));
    }

    /// <summary>
    /// Hands the command to the client and gives its errors joined; fails the test when the command succeeds or does not
    /// end within 30 s.
    /// </summary>
    public static async Task<string> Errors(IConcurrentRepositoryCommandsClient client, IFallibleRepositoryCommand<EmptyOutput> command)
    {
        var result = await client.ExecuteCommandAsync(command).WaitAsync(TimeSpan.FromSeconds(30));
        var errors = new List<string>();
        Assert.False(result.TryGetAndHandleCommandOutput(errors.Add, out EmptyOutput _));
        return string.Join("; ", errors);
    }

    /// <summary>
    /// A new product with a space graphic model, named when a name is given.
    /// </summary>
    public static ModelId NewModelProduct(IAsyncNestedLifetime project, string? name = null)
    {
        ProductId id = default;
        Assert.True(new Factory<IConcurrentRepository>().Create(project).TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            product.AddFamilyOrThrow<ISpaceGraphicModel>();
            if (name is not null)
            {
                product.GetOrAddFamily<IProductName>().EditableFacade().SetProperty(n => n.Name, name);
            }

            id = product.Id;
        }, new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));
        return id.ModelId;
    }
}
