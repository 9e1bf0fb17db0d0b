using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Api.CollaborationRepository;
using Eldeza.Api.CollaborationRepository.Extensibility;
using Eldeza.Api.Model.Output;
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
    /// the collaboration server (033) started by the test, and read back. (Publishing an exchange model stops at the
    /// public API's scope, which holds no repeater provider or graphic cutting configurators: README.)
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
                var main = new Branch(new BranchId(), "main");
                var transaction = new Transaction(new[] { new NewModelOperation(new ModelId(Guid.NewGuid())) }, new TransactionId(), TransactionDescription.Commit);
                var client = new CollaborationVCSClient(new ConcurrentHttpClientProvider(), new ConcurrentBinaryDataStreamFactory(),
                    new BranchesSerializer(), new CommitsSerializer(), Transactions,
                    new ProjectConfiguration(false, dataFolder, "local", collaborationProjectConfiguration:
                        new CollaborationProjectConfiguration(false, url, "shared")));
                await client.PostBranchesAsync("shared", new[] { main }, default);
                await client.PostTransactionsAsync("shared", new[] { transaction }, default);
                await client.PostCommitsAsync("shared", new[] { new Commit(new CommitId(), CommitId.EmptyId, main.Id, new[] { transaction.Id }, "start", null) }, default);

                var repository = new CollaborationRepositoryBuilder()
                    .UseRepositoryCachePathProvider(new CachePaths(Directory.CreateTempSubdirectory().FullName))
                    .Build();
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
