/*
 * Round-trips a product through the public API repository. A new repository in a temp folder gets
 * a product with the ILevel family inside a transaction, and a commit on a new branch "main" is
 * made through the API VCS controller. The repository is then disposed, and a second repository
 * opened on the same folder must find the product and its family. xUnit creates a fresh instance
 * per test, so each test gets its own GUID-named folder, removed in Dispose.
 */
using System;
using System.IO;
using Eldeza.Api.Repository;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;
using Xunit;

namespace Eldeza.Core.Tests;

/// <summary>
/// The public API's repository (Eldeza.Api.Repository): a program outside the CAD opens a project's repository
/// through <see cref="ApiConcurrentRepositoryFactory" /> (its own application scope), writes,
/// commits through the API's VCS controller, and reads the project back.
/// </summary>
public sealed class ApiRepositoryTests : IDisposable
{
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "ApiRepositoryTests-" + Guid.NewGuid().ToString("N"));

    public ApiRepositoryTests() => Directory.CreateDirectory(_folder);

    public void Dispose() => Directory.Delete(_folder, true);

    [Fact]
    public void A_project_written_and_committed_through_the_API_is_read_back_when_opened_again()
    {
        string project = Path.Combine(_folder, "Project");
        var factory = new ApiConcurrentRepositoryFactory();
        // Set inside the transaction lambda so the product can be looked up by model id after
        // reopening.
        ModelId model = default;

        // The first repository is disposed before the second opens the same folder.
        using (var repository = factory.OpenNewRepository(project))
        {
            Assert.True(repository.TryExecuteTransaction(access =>
            {
                var product = access.NewProduct();
                product.AddFamilyOrThrow<ILevel>();
                model = product.Id.ModelId;
            }, TransactionDescription.AddingProduct));
            // Commit message "A level" on a new branch named "main"; the call must return true.
            Assert.True(ApiRepositoryVcsControllerFactory.Create(repository).CreateCommitInNewBranch("A level", "main"));
        }

        using (var repository = factory.OpenRepository(project))
        {
            // The read connection's using closes it before the repository's block ends.
            using var read = repository.ReadConnection(false);
            Assert.True(read.TryGetProduct(model, out var product));
            Assert.True(product.ContainsPredefinedFamilies<ILevel>());
        }
    }
}
