using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Levels;
using Eldeza.Editor.Basic.Reactors.Resources;
using Eldeza.Editor.Building.Events;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.RepositoryCommands.Client;
using Eldeza.ViewDocuments;
using Prisarix.Common.ValueObjects.Common;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// The repository commands 123's add-level and 135's add-building commands send, answered by the project's command
/// bus: a level or building that cannot be placed is refused with the handler's error.
/// </summary>
public sealed class CadLevelAndBuildingCommandsTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_level_on_a_view_the_product_lacks_and_a_building_of_a_missing_product_are_refused_with_their_errors()
    {
        using var application = new StartedApplication(_dataFolder);
        await using var project = await application.OpenProject(_dataFolder);
        var repository = new Factory<IConcurrentRepository>().Create(project);
        ModelId model = default, level = default;
        ViewId view = default;
        Assert.True(repository.TryExecuteTransaction(access =>
        {
            var product = access.NewProduct();
            view = product.NewView<IProductSpaceDwgView>().Id;
            (model, level) = (product.Id.ModelId, access.NewProduct().Id.ModelId);
        }, TransactionDescription.AddingProduct));
        var client = new Factory<IConcurrentRepositoryCommandsClient>().Create(project);
        var errors = new List<string>();

        var levelResult = await client.ExecuteCommandAsync(new AddLevelCommand(model, level, new ViewId(new RepositoryObjectId(model, new ModelObjectId(Guid.NewGuid()))),
            TransformationMatrix.Identity, "1", "Ground floor")).WaitAsync(TimeSpan.FromSeconds(30));
        var buildingResult = await client.ExecuteCommandAsync(new AddNewBuildingCommand(model, new ModelId(Guid.NewGuid()), view, "Main", Position3D.Zero)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.False(levelResult.TryGetAndHandleCommandOutput(errors.Add, out ProductInstanceId _));
        Assert.False(buildingResult.TryGetAndHandleCommandOutput(errors.Add, out ProductInstanceId _));
        Assert.Equal([Strings.CannotAccessProductView, Strings.OneOrMoreComponentsNotFound], errors);
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
