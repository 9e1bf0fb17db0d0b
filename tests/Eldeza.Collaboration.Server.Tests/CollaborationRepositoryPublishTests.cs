using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Api.CollaborationRepository;
using Eldeza.Api.CollaborationRepository.Extensibility;
using Eldeza.Api.Model;
using Eldeza.Api.Model.Graphic;
using Eldeza.Api.Model.Output;
using Eldeza.Api.CollaborationRepository.Reading;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Products;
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
    /// 049: a collaboration repository built by <see cref="CollaborationRepositoryBuilder" />, prepared from a project on
    /// the collaboration server (033) started by the test, and read back; an exchange model (016) published into it is
    /// pushed to the server and read back from another copy of the repository.
    /// </summary>
    public sealed class CollaborationRepositoryPublishTests
    {
        private static readonly TransactionsSerializer Transactions =
            new(new OperationsSerializer(new IAtomicOperationSerializer[] { new NewModelOperationSerializer() }));

        [Fact]
        public async Task A_collaboration_repository_is_prepared_from_the_server_and_read_back()
        {
            var dataFolder = Directory.CreateTempSubdirectory().FullName;
            var url = StartedUrl(out var server, dataFolder);
            using (server)
            {
                await SeedMainBranch(url, dataFolder);
                var repository = NewRepository();
                var location = new RepositoryLocation(url, "shared", "main");

                // The first call makes the local copy, attaches it to the server, pulls and checks out the branch's
                // last commit; the second finds the copy, checks its server and pulls nothing new.
                AssertSucceeded(repository.SyncRepository(location));
                AssertSucceeded(repository.SyncRepository(location));
                var levels = repository.GetLevels(location);
                AssertSucceeded(levels);
                Assert.Empty(levels.Value);
                var refused = repository.GetLevels(new RepositoryLocation(url, "shared", "feature"));
                Assert.False(refused.Succeeded);
                Assert.Contains(refused.Diagnostics, d => d.Message.Contains("'feature'"));
            }
        }

        [Fact]
        public async Task An_exchange_model_published_into_the_repository_is_pushed_and_read_back_from_another_copy()
        {
            var dataFolder = Directory.CreateTempSubdirectory().FullName;
            var url = StartedUrl(out var server, dataFolder);
            using (server)
            {
                await SeedMainBranch(url, dataFolder);
                var location = new RepositoryLocation(url, "shared", "main");
                var builder = ExchangeModelBuilderFactory.Create(Guid.NewGuid());
                var duct = builder.NewLinearProduct(Mm(2500), LinearProfile.Rectangle(Mm(400), Mm(200)));
                var segment = builder.NewProduct();
                segment.NewProductInstance(duct);
                builder.GraphicsBuilder.AddGraphicToProductAsInstance(segment, new MeshGraphic(
                    new[] { Position(0, 0, 0), Position(0.4, 0, 0), Position(0, 0.2, 2.5) }, new[] { 0, 1, 2 }, Color.FromSRgb(0, 0, 255, 255)));
                var model = builder.Build().ValueOrThrow();

                var published = NewRepository().Publish(location, model);

                AssertSucceeded(published);
                Assert.Equal(PublishState.Pushed, published.Value.State);
                var read = NewRepository().OpenReadSession(location);
                AssertSucceeded(read);
                using (read.Value)
                    Assert.Equal(1, read.Value.Read(new LinearVolumesReader()));
            }
        }

        private static ICollaborationRepository NewRepository() => new CollaborationRepositoryBuilder()
            .UseRepositoryCachePathProvider(new CachePaths(Directory.CreateTempSubdirectory().FullName))
            .Build();

        /// <summary>The server's project "shared" with a branch "main" holding one commit of a new model.</summary>
        private static async Task SeedMainBranch(string url, string dataFolder)
        {
            var main = new Branch(new BranchId(), "main");
            var transaction = new Transaction(new[] { new NewModelOperation(new ModelId(Guid.NewGuid())) }, new TransactionId(), TransactionDescription.Commit);
            var client = new CollaborationVCSClient(new ConcurrentHttpClientProvider(), new ConcurrentBinaryDataStreamFactory(),
                new BranchesSerializer(), new CommitsSerializer(), Transactions,
                new ProjectConfiguration(false, dataFolder, "local", collaborationProjectConfiguration:
                    new CollaborationProjectConfiguration(false, url, "shared")));
            await client.PostBranchesAsync("shared", new[] { main }, default);
            await client.PostTransactionsAsync("shared", new[] { transaction }, default);
            await client.PostCommitsAsync("shared", new[] { new Commit(new CommitId(), CommitId.EmptyId, main.Id, new[] { transaction.Id }, "start", null) }, default);
        }

        private static Length Mm(double value) => Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(value));

        private static Position3D Position(double x, double y, double z) =>
            new(ValueObjectsAccess.Meter.FromMeter(x), ValueObjectsAccess.Meter.FromMeter(y), ValueObjectsAccess.Meter.FromMeter(z));

        /// <summary>The number of the repository's products that hold a linear volume.</summary>
        private sealed class LinearVolumesReader : IEldezaReader<int>
        {
            public int Read(IEldezaReadContext context) =>
                context.ReadAccess.GetProducts().Count(product => product.ContainsPredefinedFamilies<ILinearVolume>());
        }

        private static void AssertSucceeded<T>(OperationResult<T> result) =>
            Assert.True(result.Succeeded, string.Join("\n", result.Diagnostics.Select(d => d.Message)) + result.Exception);

        /// <summary>The repository cache in a folder of the test's own.</summary>
        private sealed class CachePaths(string root) : IRepositoryCachePathProvider
        {
            public string GetRepositoryDirectory(string projectName) => Path.Combine(root, projectName);

            public string GetRepositoryFilePath(string projectName) => Path.Combine(root, projectName, projectName + ".repository");
        }

        /// <summary>Starts the server on a free loopback port with the given data folder and waits until it answers.</summary>
        private static string StartedUrl(out ServerProcess server, string dataFolder)
        {
            var url = $"http://127.0.0.1:{ServerProcess.GetFreeLoopbackPort()}";
            server = ServerProcess.Start("--urls", url, $"--DataFolder={dataFolder}");
            using var http = new HttpClient();
            var deadline = DateTime.UtcNow.AddSeconds(60);
            while (true)
            {
                try
                {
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
