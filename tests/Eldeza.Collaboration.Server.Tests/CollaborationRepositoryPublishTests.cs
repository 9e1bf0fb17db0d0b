/*
 * Tests a collaboration repository built by CollaborationRepositoryBuilder, each one with its own
 * temporary cache folder, plus the exchange-model importer. Two tests start the collaboration
 * server process on a fresh data folder and seed project "shared" with a branch "main" of one
 * commit through the VCS client. One of them syncs a repository to that branch twice, reads its
 * levels and sees a branch the server lacks refused. The other publishes an exchange model, then
 * reads the value back through a second repository that pulls from the server. Three tests need no
 * server: they open a new local repository, import into it or add families in a transaction, and
 * read the result through a read connection or a diagnostic log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Api.CollaborationRepository;
using Eldeza.Api.CollaborationRepository.Extensibility;
using Eldeza.Api.Model;
using Eldeza.Api.Common.Families;
using Eldeza.Api.Model.Output;
using Eldeza.Api.CollaborationRepository.Importing;
using Eldeza.Api.CollaborationRepository.Publishing;
using Eldeza.Api.CollaborationRepository.Reading;
using Eldeza.Api.Repository;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Serialization;
using Eldeza.Collaboration.Serialization.OperationSerializers;
using Eldeza.Collaboration.VCS;
using Eldeza.CollaborationClient.Implementation;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream.Implementation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;
using Xunit;

namespace Eldeza.Collaboration.Server.Tests
{
    /// <summary>
    /// Eldeza.Api.CollaborationRepository: a collaboration repository built by <see cref="CollaborationRepositoryBuilder" />, prepared from a project on
    /// the collaboration server (Eldeza.Collaboration.Server) started by the test, and read back; an exchange model (Eldeza.Api.Model) imported as Eldeza.Api.CollaborationRepository's
    /// publish imports it (the push of its values is out: README).
    /// </summary>
    public sealed class CollaborationRepositoryPublishTests
    {
        /// <summary>
        /// Knows only NewModelOperation, the one operation SeedMainBranch posts.
        /// </summary>
        private static readonly TransactionsSerializer Transactions =
            new(new OperationsSerializer(new IAtomicOperationSerializer[] { new NewModelOperationSerializer() }));

        [Fact]
        public async Task A_collaboration_repository_is_prepared_from_the_server_and_read_back()
        {
            var dataFolder = Directory.CreateTempSubdirectory().FullName;
            var url = StartedUrl(out var server, dataFolder);
            using (server)
            {
                // Seeding must come before any repository call, which needs the project and branch
                // on the server.
                await SeedMainBranch(url, dataFolder);
                var repository = NewRepository();
                // Server URL, project and branch names as SeedMainBranch creates them.
                var location = new RepositoryLocation(url, "shared", "main");

                // The first call makes the local copy, attaches it to the server, pulls and checks out the branch's
                // last commit; the second finds the copy, checks its server and pulls nothing new.
                AssertSucceeded(repository.SyncRepository(location));
                AssertSucceeded(repository.SyncRepository(location));
                var levels = repository.GetLevels(location);
                AssertSucceeded(levels);
                // The seeded commit only creates a model, so there are no levels to read.
                Assert.Empty(levels.Value);
                // Only "main" was posted, so a location on "feature" fails, and one of the
                // diagnostics must name the branch in quotes.
                var refused = repository.GetLevels(new RepositoryLocation(url, "shared", "feature"));
                Assert.False(refused.Succeeded);
                Assert.Contains(refused.Diagnostics, d => d.Message.Contains("'feature'"));
            }
        }

        [Fact]
        public void An_exchange_model_imported_through_the_API_into_a_repository_is_read_back()
        {
            var duct = CommonFamilies.КаталогВоздуховод;
            var builder = ExchangeModelBuilderFactory.Create(Guid.NewGuid());
            // One product holding a single value, 300 mm, for duct's wall property.
            builder.NewProduct().Properties.SetValue(duct.ТолщинаСтенкиВоздуховода, Mm(300));
            var model = builder.Build().ValueOrThrow();
            // A fresh temporary folder per test with a "Project" path inside it, so repositories
            // of different tests never share files.
            var project = Path.Combine(Directory.CreateTempSubdirectory().FullName, "Project");

            // The repository is disposed when the test ends; the read connection below is disposed
            // first, being declared later.
            using var repository = new ApiConcurrentRepositoryFactory().OpenNewRepository(project);
            // What Eldeza.Api.CollaborationRepository's publish runs on the prepared repository before it commits and pushes (README: the push is out).
            AssertSucceeded(ExchangeModelToEldezaImporterFactory.Create().Import(repository, model));

            using var read = repository.ReadConnection(false);
            // Products, then their families whose facade id is duct's family id, then every
            // property value of those families; 300 mm must be among them.
            var values = read.GetProducts()
                             .SelectMany(product => product.AsFamilyComposition().Families)
                             .Where(family => family.FamilyDescription.FacadeId.Equals(new FamilyFacadeId(duct.Id.ToGuid())))
                             .SelectMany(family => family.GetProperties())
                             .Select(property => property.Evaluate().Value);
            Assert.Contains(Mm(300), values);
        }

        [Fact]
        public void A_room_category_imported_through_the_API_is_among_its_property_s_allowed_values()
        {
            var category = CommonFamilies.ПроектКатегорияПомещения.КатегорияПомещенияПоВзрывопожарнойИПожарнойОпасности;
            var builder = ExchangeModelBuilderFactory.Create(Guid.NewGuid());
            // The value is given as a custom enum value with that text, as it stands.
            builder.NewProduct().Properties.SetValue(category, new CommonValueObjects.CustomEnumValue("Г"));
            var project = Path.Combine(Directory.CreateTempSubdirectory().FullName, "Project");

            using var repository = new ApiConcurrentRepositoryFactory().OpenNewRepository(project);
            AssertSucceeded(ExchangeModelToEldezaImporterFactory.Create().Import(repository, builder.Build().ValueOrThrow()));

            using var read = repository.ReadConnection(false);
            // Single fails if the category property appears in no family or in more than one.
            var property = read.GetProducts()
                               .SelectMany(product => product.AsFamilyComposition().Families)
                               .SelectMany(family => family.GetProperties())
                               .Single(p => p.PropertyDescription.PropertyId.Equals(new DataValueFieldId(category.Id)));
            // The value read back must be one of the property description's allowed values, not
            // just any stored string.
            Assert.Contains(property.Evaluate().Value, property.PropertyDescription.RangeValidValues);
        }

        [Fact]
        public void A_family_missing_from_the_published_descriptions_is_reported_with_the_product_and_the_family()
        {
            var family = new FamilyFacadeId(CommonFamilies.КаталогВоздуховод.Id.ToGuid());
            var log = new OperationDiagnosticLog();
            // Set inside the transaction so the error message can be checked for the new product's
            // id afterwards.
            string product = "";
            var project = Path.Combine(Directory.CreateTempSubdirectory().FullName, "Project");

            using var repository = new ApiConcurrentRepositoryFactory().OpenNewRepository(project);
            Assert.True(repository.TryExecuteTransaction(access =>
            {
                var newProduct = access.NewProduct();
                product = newProduct.Id.ToString()!;
                // The descriptions dictionary is empty, so duct's family cannot be found and
                // AddMissing has to report it to the log.
                ProductFamilies.AddMissing(access, newProduct, new[] { family }, new Dictionary<FamilyFacadeId, IFamilyDescription>(), log);
            }, TransactionDescription.AddingProduct));

            // Exactly one error, naming both the product and the family.
            var error = Assert.Single(log.Errors).Message;
            Assert.Contains(product, error);
            Assert.Contains(family.ToString()!, error);
        }

        [Fact]
        public async Task A_published_value_is_pushed_to_the_server_and_read_back_by_another_repository()
        {
            var duct = CommonFamilies.КаталогВоздуховод;
            var builder = ExchangeModelBuilderFactory.Create(Guid.NewGuid());
            builder.NewProduct().Properties.SetValue(duct.ТолщинаСтенкиВоздуховода, Mm(300));
            var dataFolder = Directory.CreateTempSubdirectory().FullName;
            var url = StartedUrl(out var server, dataFolder);
            using (server)
            {
                await SeedMainBranch(url, dataFolder);
                var location = new RepositoryLocation(url, "shared", "main");

                // Publish imports the model into a new repository cache, commits and pushes to the
                // seeded branch; its state must be Pushed, not only succeeded.
                var published = NewRepository().Publish(location, builder.Build().ValueOrThrow());
                AssertSucceeded(published);
                Assert.Equal(PublishState.Pushed, published.Value.State);

                // Another repository cache pulls the pushed commit: the value went through the client's, the server's
                // and the server's files' data streams as a value of the model's type.
                var session = NewRepository().OpenReadSession(location);
                AssertSucceeded(session);
                Assert.Contains(Mm(300), session.Value.Read(new DuctValues(new FamilyFacadeId(duct.Id.ToGuid()))));
            }
        }

        /// <summary>
        /// Each call gives a repository whose cache is in a new temporary folder, so no two
        /// repositories share local state.
        /// </summary>
        private static ICollaborationRepository NewRepository() => new CollaborationRepositoryBuilder()
            .UseRepositoryCachePathProvider(new CachePaths(Directory.CreateTempSubdirectory().FullName))
            .Build();

        /// <summary>The server's project "shared" with a branch "main" holding one commit of a new model.</summary>
        private static async Task SeedMainBranch(string url, string dataFolder)
        {
            var main = new Branch(new BranchId(), "main");
            // One transaction holding a new-model operation, enough for the branch to have a
            // commit to pull.
            var transaction = new Transaction(new[] { new NewModelOperation(new ModelId(Guid.NewGuid())) }, new TransactionId(), TransactionDescription.Commit);
            var client = new CollaborationVCSClient(new ConcurrentHttpClientProvider(), new ConcurrentBinaryDataStreamFactory(),
                new BranchesSerializer(), new CommitsSerializer(), Transactions,
                new ProjectConfiguration(false, dataFolder, "local", collaborationProjectConfiguration:
                    new CollaborationProjectConfiguration(false, url, "shared")));
            // Branch, then transaction, then the commit that names both.
            await client.PostBranchesAsync("shared", new[] { main }, default);
            await client.PostTransactionsAsync("shared", new[] { transaction }, default);
            // Parent is CommitId.EmptyId and there is no second parent, so this is the branch's
            // first and only commit.
            await client.PostCommitsAsync("shared", new[] { new Commit(new CommitId(), CommitId.EmptyId, main.Id, new[] { transaction.Id }, "start", null) }, default);
        }

        /// <summary>
        /// The millimetre value is converted to metres before the Length is made, and CreateOrThrow
        /// throws if that conversion gives no value; Contains checks compare these values by
        /// equality.
        /// </summary>
        private static Length Mm(double value) => Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(value));

        private static void AssertSucceeded<T>(OperationResult<T> result) =>
            Assert.True(result.Succeeded, string.Join("\n", result.Diagnostics.Select(d => d.Message)) + result.Exception);

        /// <summary>The values of the products' families of the given facade.</summary>
        private sealed class DuctValues(FamilyFacadeId facadeId) : IEldezaReader<object?[]>
        {
            /// <summary>
            /// Values are boxed to object? so Assert.Contains can compare a Length against them by
            /// Equals.
            /// </summary>
            public object?[] Read(IEldezaReadContext context) => context.ReadAccess.GetProducts()
                .SelectMany(product => product.AsFamilyComposition().Families)
                .Where(family => family.FamilyDescription.FacadeId.Equals(facadeId))
                .SelectMany(family => family.GetProperties())
                .Select(property => (object?)property.Evaluate().Value)
                .ToArray();
        }

        /// <summary>The repository cache in a folder of the test's own.</summary>
        private sealed class CachePaths(string root) : IRepositoryCachePathProvider
        {
            /// <summary>
            /// A project named shared gets root/shared as its folder.
            /// </summary>
            public string GetRepositoryDirectory(string projectName) => Path.Combine(root, projectName);

            /// <summary>
            /// The file sits inside that folder: for shared, root/shared/shared.repository.
            /// </summary>
            public string GetRepositoryFilePath(string projectName) => Path.Combine(root, projectName, projectName + ".repository");
        }

        /// <summary>Starts the server on a free loopback port with the given data folder and waits until it answers.</summary>
        private static string StartedUrl(out ServerProcess server, string dataFolder)
        {
            // Same startup as in the other server test: a free loopback port, the data folder as
            // configuration, then polling the swagger document.
            var url = $"http://127.0.0.1:{ServerProcess.GetFreeLoopbackPort()}";
            server = ServerProcess.Start("--urls", url, $"--DataFolder={dataFolder}");
            using var http = new HttpClient();
            var deadline = DateTime.UtcNow.AddSeconds(60);
            while (true)
            {
                try
                {
                    // Refused connections arrive inside AggregateException from Result and are
                    // retried every 200 ms for up to 60 seconds; an error status is not caught and
                    // fails at once.
                    http.GetAsync($"{url}/swagger/v1/swagger.json").Result.EnsureSuccessStatusCode();
                    return url;
                }
                catch (AggregateException) when (DateTime.UtcNow < deadline)
                {
                    Thread.Sleep(200);
                }
            }
        }
    }
}
