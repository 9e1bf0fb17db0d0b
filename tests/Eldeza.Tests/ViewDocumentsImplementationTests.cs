/*
 * Checks the view documents implementation through a newly created project's repository. The
 * constructor starts an application with the project repository registration shared with the
 * models repository tests, and creates the data folder. The test creates a project through the
 * project manager and adds a table view to a new product in a transaction. It then reads the view
 * back through its read-only interface. Dispose shuts the application down before deleting the
 * folder.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ViewDocuments;
using Xunit;

namespace Eldeza.Tests;

/// <summary>
/// Eldeza.ViewDocuments.Implementation's views in a project's repository: a view made through its write interface is found again through its read one.
/// </summary>
public sealed class ViewDocumentsImplementationTests : IDisposable
{
    private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "eldeza-tests-" + Guid.NewGuid().ToString("N"));
    private readonly StartedApplication _application;

    public ViewDocumentsImplementationTests()
    {
        // Built per test class instance, so each test gets its own application.
        _application = new StartedApplication(_dataFolder, ModelsRepositoryImplementationTests.OpenProjectRepository.Registration);
        Directory.CreateDirectory(_dataFolder);
    }

    [Fact]
    public async Task A_table_view_added_to_a_product_is_read_back_as_a_read_only_table_view()
    {
        var project = new ProjectConfiguration(false, _dataFolder, "Views");
        Assert.True((await _application.Services.ProjectManager.NewAsync(project)).IsSuccess);
        var repository = ModelsRepositoryImplementationTests.OpenProjectRepository.Of(project);
        // Set inside the transaction lambda, so it holds the new view's id only once the
        // transaction has run.
        var view = default(ViewId);

        Assert.True(repository.TryExecuteTransaction(
            access => view = access.NewProduct().NewView<ITableView>().Id,
            new TransactionInfo(TransactionDescription.AddingProduct, TransactionMode.Default)));

        using var read = repository.ReadConnection(false);
        // The id from the write side must resolve to the read-only table view interface.
        Assert.True(read.TryGetProductView<IReadOnlyTableView>(view, out _));
    }

    public void Dispose()
    {
        // The application is disposed before its data folder is deleted.
        _application.Dispose();
        if (Directory.Exists(_dataFolder))
        {
            StartedApplication.DeleteDataFolder(_dataFolder);
        }
    }
}
