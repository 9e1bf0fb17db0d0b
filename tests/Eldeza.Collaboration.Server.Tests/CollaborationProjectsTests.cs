/*
 * Starts the collaboration server as a separate process on a free loopback port with a new
 * temporary data folder, then uses CollaborationVCSClient to post two branches, three transactions
 * and three commits to project "shared" and read them back. A second server process is then
 * started on the same data folder with the client pointed at its new URL, and the same read-back
 * runs again, so it can only pass on what the first process stored in that folder. An unknown
 * project must fail with a ServerApiException. Transaction sizes reported by the server are
 * checked against the byte length of serializing a transaction locally with the same serializer.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Collaboration.Core.Operations;
using Eldeza.Collaboration.Serialization;
using Eldeza.Collaboration.Serialization.OperationSerializers;
using Eldeza.Collaboration.Server.Shared;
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
    /// The plug-in's collaboration client (Eldeza.CollaborationClient.Implementation) against the server process (Eldeza.Collaboration.Server) started as the README says:
    /// a project's history posted, read back, and read back again from the same data folder after a restart.
    /// </summary>
    public sealed class CollaborationProjectsTests
    {
        /// <summary>
        /// Knows only NewModelOperation, the one operation the test's transactions hold; the client
        /// and SizeOf share it, so local and server sizes are measured with the same encoding.
        /// </summary>
        private static readonly TransactionsSerializer Transactions =
            new(new OperationsSerializer(new IAtomicOperationSerializer[] { new NewModelOperationSerializer() }));

        [Fact]
        public async Task A_posted_history_reads_back_also_after_the_server_restarts()
        {
            var dataFolder = Directory.CreateTempSubdirectory().FullName;
            var main = new Branch(new BranchId(), "main");
            var feature = new Branch(new BranchId(), "feature");
            // Three transactions of one new-model operation each, one per commit below.
            var transactions = Enumerable.Range(0, 3).Select(_ => new Transaction(
                new[] { new NewModelOperation(new ModelId(Guid.NewGuid())) }, new TransactionId(), TransactionDescription.Commit)).ToList();
            // first starts main with no parent; second goes on feature after first; merge goes on
            // main after first with second as its second parent, so the read-back expects second
            // parents null, null and second.Id.
            var first = new Commit(new CommitId(), CommitId.EmptyId, main.Id, new[] { transactions[0].Id }, "first", null);
            var second = new Commit(new CommitId(), first.Id, feature.Id, new[] { transactions[1].Id }, "second", null);
            var merge = new Commit(new CommitId(), first.Id, main.Id, new[] { transactions[2].Id }, "merge", second.Id);
            // StartedUrl runs while the arguments are built, so the server is up and its URL is
            // the client's base before any call; "shared" is the project name every call uses.
            var client = new CollaborationVCSClient(new ConcurrentHttpClientProvider(), new ConcurrentBinaryDataStreamFactory(),
                new BranchesSerializer(), new CommitsSerializer(), Transactions,
                new ProjectConfiguration(false, dataFolder, "local", collaborationProjectConfiguration:
                    new CollaborationProjectConfiguration(false, StartedUrl(out var server, dataFolder), "shared")));

            // The first server is disposed when this block ends, before the second one is started
            // on the same folder.
            using (server)
            {
                // Branches and transactions go up before the commits that name them.
                await client.PostBranchesAsync("shared", new[] { main, feature }, default);
                await client.PostTransactionsAsync("shared", transactions, default);
                await client.PostCommitsAsync("shared", new[] { first, second, merge }, default);
                await AssertReadBack(client);
            }

            // The new process listens on a different free port, so the client's BaseUrl must be
            // moved to it.
            client.BaseUrl = StartedUrl(out server, dataFolder);
            using (server)
            {
                await AssertReadBack(client);
                var error = await Assert.ThrowsAsync<ServerApiException>(() => client.GetCommitsAsync("missing", default));
                Assert.Equal("The project 'missing' does not exist on the server", error.ErrorDescription);
            }

            async Task AssertReadBack(ICollaborationVCSClient reader)
            {
                // Branch and commit lists are compared in order, as posted.
                Assert.Equal(new[] { (main.Id, "main"), (feature.Id, "feature") },
                    (await reader.GetBranchesAsync("shared", default)).Select(b => (b.Id, b.BranchName)));
                Assert.Equal(new[] { (first.Id, (CommitId?)null, "first"), (second.Id, null, "second"), (merge.Id, second.Id, "merge") },
                    (await reader.GetCommitsAsync("shared", default)).Select(c => (c.Id, c.SecondParentId, c.Message)));
                // Ids are asked out of creation order and transactions[1] is left out, so the
                // check also proves the server answers only for the given ids and in the order
                // asked.
                var ids = new[] { transactions[2].Id, transactions[0].Id };
                var read = await reader.GetTransactionsAsync("shared", ids, default);
                Assert.Equal(ids.Select(id => transactions.Single(t => t.Id.Equals(id)).Operations.Cast<NewModelOperation>().Single().ModelId),
                    read.Select(t => t.Operations.Cast<NewModelOperation>().Single().ModelId));
                // Each transaction is one NewModelOperation, and the test expects both reported
                // sizes to equal the local serialized length of transactions[0].
                Assert.Equal(ids.Select(_ => SizeOf(transactions[0])), await reader.GetTransactionSizesAsync("shared", ids, default));
            }
        }

        private static long SizeOf(Transaction transaction)
        {
            // The length is taken after the data stream is disposed, so whatever it writes on
            // disposal is counted; MemoryStream.ToArray still works if that closed the memory
            // stream.
            var memory = new MemoryStream();
            using (var stream = new ConcurrentBinaryDataStreamFactory().CreateDataStream(memory))
            {
                Transactions.Serialize(stream, transaction);
            }

            return memory.ToArray().Length;
        }

        /// <summary>Starts the server on a free loopback port with the given data folder and waits until it answers.</summary>
        private static string StartedUrl(out ServerProcess server, string dataFolder)
        {
            // A port free now is passed to the server as --urls; the data folder goes in as
            // configuration.
            var url = $"http://127.0.0.1:{ServerProcess.GetFreeLoopbackPort()}";
            server = ServerProcess.Start("--urls", url, $"--DataFolder={dataFolder}");
            using var http = new HttpClient();
            var deadline = DateTime.UtcNow.AddSeconds(60);
            while (true)
            {
                try
                {
                    // Result wraps a refused connection in AggregateException, which is retried
                    // every 200 ms until 60 seconds pass and then propagates; a non-success status
                    // throws HttpRequestException, which is not caught and fails at once.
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
