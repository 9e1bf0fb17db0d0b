using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eldeza.Container.Implementation;
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Implementation;
using Eldeza.ModelsRepository.Products;
using Eldeza.RepositoryCommands.Client;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// A product copied into a project from the program's template repository: 086's program repositories import helper
/// finds the repository under the program options folder, and 205's handler answers the command bus with the copy.
/// (A product pasted on the host is shown by <see cref="ViewEntitiesPasteTests"/>, a product moved with its duct by
/// <see cref="GripAssociativeMoveSessionTests"/>.)
/// </summary>
public sealed class ProductCloningAndMovingTests : IDisposable
{
    private static readonly TransactionInfo Write = new(TransactionDescription.Default, TransactionMode.Default);

    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));

    [Fact]
    public async Task A_product_of_the_template_components_repository_is_copied_into_the_project_through_the_command_bus()
    {
        using var application = new StartedApplication(_dataFolder);
        var programOptions = Path.Combine(new Factory<Eldeza.Application.IApplicationInformation>().Create(application.Lifetime).LocalAppDataFolder,
            "common", "ProgramOptions");
        Directory.CreateDirectory(programOptions);
        ModelId template = default;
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

        await using var project = await application.OpenProject(Path.Combine(_dataFolder, "project"));
        var result = await new Factory<IConcurrentRepositoryCommandsClient>().Create(project)
            .ExecuteCommandAsync(new CreateProductFromTemplateCommand(template)).WaitAsync(TimeSpan.FromSeconds(30));

        Assert.True(result.TryGetOutput(out _));
        using var read = new Factory<IConcurrentRepository>().Create(project).ReadConnection();
        Assert.Equal("Supply unit", Assert.Single(read.GetProducts()).GetProductName());
    }

    public void Dispose()
    {
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
