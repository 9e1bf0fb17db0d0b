/*
 * Writes one level into a brand-new repository and checks that it survives a reopen. The first
 * repository handle runs a transaction that creates a product with a level family named "Ground
 * floor" and keeps the product's model id. That handle then commits the result in a new branch.
 * Only after it is disposed is the project opened again and the product looked up by the kept id.
 * Exit code 0 means the level was read back; 1 means the write, the commit or the read failed.
 */
using System;
using System.IO;
using Eldeza.Api.Repository;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Api.Example
{
    /// <summary>
    /// Opens a new project's repository through the public API, adds a level, commits it in a new
    /// branch, then opens the project again and prints the level it reads.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "eldeza-api-example");
            Directory.CreateDirectory(folder);
            string project = Path.Combine(folder, "Example");

            var factory = new ApiConcurrentRepositoryFactory();
            // Set inside the transaction lambda, so the id outlives the first repository handle
            // and can be looked up after the reopen.
            ModelId level = default;

            using (IConcurrentRepository repository = factory.OpenNewRepository(project))
            {
                bool written = repository.TryExecuteTransaction(access =>
                {
                    IProduct product = access.NewProduct();
                    product.AddFamilyOrThrow<ILevel>().EditableFacade().SetProperty(l => l.LevelName, "Ground floor");
                    level = product.Id.ModelId;
                }, TransactionDescription.AddingProduct);

                // The commit is tried only when the transaction reported success, and either
                // failure ends the run with 1.
                if (!written || !ApiRepositoryVcsControllerFactory.Create(repository).CreateCommitInNewBranch("Ground floor", "main"))
                {
                    Console.Error.WriteLine("The level could not be written and committed");
                    return 1;
                }
            }

            using (IConcurrentRepository repository = factory.OpenRepository(project))
            {
                using var read = repository.ReadConnection(false);
                if (!read.TryGetProduct(level, out IReadOnlyProduct? product))
                {
                    Console.Error.WriteLine("The project opened again holds no level " + level);
                    return 1;
                }

                Console.WriteLine("Project " + project + ": level \"" + product.GetPredefinedFacadeOrThrow<ILevel>().LevelName + "\"");
            }

            return 0;
        }
    }
}
