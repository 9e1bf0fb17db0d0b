/*
 * Exchanges a project's branches, commits and transactions with the collaboration server, using
 * binary bodies made of values written one after another with no count. Every public method goes
 * through SendAsync. SendAsync builds the URL from BaseUrl and the escaped project name, writes
 * any request body into memory through a data stream from the factory, and returns the raw
 * response bytes. The reading methods pass those bytes to Read, which deserializes values until
 * the body ends. Reading transactions or their sizes is a POST whose body is the list of ids.
 * BaseUrl starts from the project's collaboration settings and is read again on every request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Collaboration.Serialization;
using Eldeza.Collaboration.Server.Shared;
using Eldeza.Collaboration.VCS;
using Eldeza.Collaboration.VCS.Extensions;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.ProjectScope;
using Eldeza.DataStream;
using Prisarix.Common.Logging;

namespace Eldeza.CollaborationClient.Implementation
{
    /// <summary>
    ///     Клиент истории совместного проекта: обращается к маршрутам сервера совместной работы
    ///     api/projects/{проект}/..., тела запросов и ответов — значения подряд в двоичном потоке данных.
    ///     Адрес сервера берётся из настроек совместной работы проекта
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IDataProviderLifetimeTag))]
    [LogCalls]
    internal sealed class CollaborationVCSClient : ICollaborationVCSClient
    {
        public CollaborationVCSClient(
            IConcurrentHttpClientProvider httpClientProvider,
            IConcurrentBinaryDataStreamFactory dataStreamFactory,
            IBranchesSerializer branchesSerializer,
            ICommitsSerializer commitsSerializer,
            ITransactionsSerializer transactionsSerializer,
            IProjectConfiguration projectConfiguration)
        {
            Guard.ThrowIf.Argument.IsNull(httpClientProvider, nameof(httpClientProvider));
            Guard.ThrowIf.Argument.IsNull(dataStreamFactory, nameof(dataStreamFactory));
            Guard.ThrowIf.Argument.IsNull(branchesSerializer, nameof(branchesSerializer));
            Guard.ThrowIf.Argument.IsNull(commitsSerializer, nameof(commitsSerializer));
            Guard.ThrowIf.Argument.IsNull(transactionsSerializer, nameof(transactionsSerializer));
            Guard.ThrowIf.Argument.IsNull(projectConfiguration, nameof(projectConfiguration));

            _httpClientProvider = httpClientProvider;
            _dataStreamFactory = dataStreamFactory;
            _branchesSerializer = branchesSerializer;
            _commitsSerializer = commitsSerializer;
            _transactionsSerializer = transactionsSerializer;
            // With no collaboration settings or no server URL, BaseUrl is empty, and request URIs
            // start with "/api/projects/..." until BaseUrl is assigned.
            BaseUrl = projectConfiguration.CollaborationProjectConfiguration?.ServerUrl ?? string.Empty;
        }

        /// <summary>
        /// Settable: SendAsync reads it when it builds each request, so a new value applies from
        /// the next call onward.
        /// </summary>
        public string BaseUrl { get; set; }

        public async Task<IReadOnlyList<Branch>> GetBranchesAsync(string project, CancellationToken cancellationToken) =>
            Read(await SendAsync(HttpMethod.Get, project, "branches", null, cancellationToken).ConfigureAwait(false),
                _branchesSerializer.Deserialize);

        public async Task<IReadOnlyList<Commit>> GetCommitsAsync(string project, CancellationToken cancellationToken) =>
            Read(await SendAsync(HttpMethod.Get, project, "commits", null, cancellationToken).ConfigureAwait(false),
                _commitsSerializer.Deserialize);

        /// <summary>
        /// The ids go in the request body. The response holds transactions back to back, and the
        /// count comes from the body length, not from a prefix.
        /// </summary>
        public async Task<IReadOnlyList<Transaction>> GetTransactionsAsync(string project, IEnumerable<TransactionId> transactionIds,
            CancellationToken cancellationToken) =>
            Read(await SendAsync(HttpMethod.Post, project, "transactions/read", WriteIds(transactionIds), cancellationToken)
                    .ConfigureAwait(false),
                _transactionsSerializer.Deserialize);

        /// <summary>
        /// Each size is read as a long. For example, a 24-byte body yields three sizes.
        /// </summary>
        public async Task<IReadOnlyList<long>> GetTransactionSizesAsync(string project, IEnumerable<TransactionId> transactionIds,
            CancellationToken cancellationToken) =>
            Read(await SendAsync(HttpMethod.Post, project, "transactions/sizes", WriteIds(transactionIds), cancellationToken)
                    .ConfigureAwait(false),
                stream => stream.DeserializeLong());

        /// <summary>
        /// The lambda calls ToList only when SendAsync runs it, which happens synchronously before
        /// the request is sent. The response bytes are discarded.
        /// </summary>
        public async Task PostBranchesAsync(string project, IEnumerable<Branch> branches, CancellationToken cancellationToken)
        {
            Guard.ThrowIf.Argument.IsNull(branches, nameof(branches));
            await SendAsync(HttpMethod.Post, project, "branches",
                stream => branches.ToList().ForEach(branch => _branchesSerializer.Serialize(stream, branch)),
                cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Commits are written in the order the enumerable gives them. As with branches, the
        /// response body is ignored.
        /// </summary>
        public async Task PostCommitsAsync(string project, IEnumerable<Commit> commits, CancellationToken cancellationToken)
        {
            Guard.ThrowIf.Argument.IsNull(commits, nameof(commits));
            await SendAsync(HttpMethod.Post, project, "commits",
                stream => commits.ToList().ForEach(commit => _commitsSerializer.Serialize(stream, commit)),
                cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Each transaction is serialized in turn into the same body, with no separator or count.
        /// </summary>
        public async Task PostTransactionsAsync(string project, IEnumerable<Transaction> transactions, CancellationToken cancellationToken)
        {
            Guard.ThrowIf.Argument.IsNull(transactions, nameof(transactions));
            await SendAsync(HttpMethod.Post, project, "transactions",
                stream => transactions.ToList().ForEach(transaction => _transactionsSerializer.Serialize(stream, transaction)),
                cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        ///     Отправляет запрос по маршруту проекта; ответ с ошибкой становится <see cref="ServerApiException"/> с текстом сервера
        /// </summary>
        private async Task<byte[]> SendAsync(HttpMethod method, string project, string route, Action<IDataStream>? writeBody,
            CancellationToken cancellationToken)
        {
            // The project name is checked here once for every route, not in each public method.
            Guard.ThrowIf.Argument.IsNull(project, nameof(project));

            using var request = new HttpRequestMessage(method,
                $"{BaseUrl.TrimEnd('/')}/api/projects/{Uri.EscapeDataString(project)}/{route}");
            // The octet-stream Accept header is added to every request, including the GETs that
            // send no body.
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(MediaType));
            if (writeBody is not null)
            {
                var memoryStream = new MemoryStream();
                // MemoryStream.ToArray still works after the stream is closed. So the body is
                // intact whether or not disposing the data stream also closes memoryStream.
                using (var dataStream = _dataStreamFactory.CreateDataStream(memoryStream))
                {
                    writeBody(dataStream);
                }

                request.Content = new ByteArrayContent(memoryStream.ToArray());
                // Content-Type is set only when there is a body, so GET requests carry none.
                request.Content.Headers.ContentType = new MediaTypeHeaderValue(MediaType);
            }

            using var response = await _httpClientProvider.Provide().SendAsync(request, cancellationToken).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                var text = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
                // The message falls back from the body text, to the reason phrase, to the status
                // code name, as in the project client.
                throw new ServerApiException(string.IsNullOrWhiteSpace(text) ? response.ReasonPhrase ?? response.StatusCode.ToString() : text);
            }

            // An empty success body returns an empty array, which Read turns into an empty list.
            return await response.Content.ReadAsByteArrayAsync(cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The ids are copied when WriteIds is called, which is before SendAsync starts. A null
        /// list therefore throws before any request, and the enumerable is enumerated only once.
        /// </summary>
        private static Action<IDataStream> WriteIds(IEnumerable<TransactionId> transactionIds)
        {
            Guard.ThrowIf.Argument.IsNull(transactionIds, nameof(transactionIds));
            var ids = transactionIds.ToList();
            // Each id is written as its Guid, one after another, with no count. The receiver has
            // to read until the body ends.
            return stream => ids.ForEach(stream.SerializeTransactionId);
        }

        /// <summary>
        ///     Читает значения подряд до конца тела ответа
        /// </summary>
        private IReadOnlyList<T> Read<T>(byte[] body, Func<IDataStream, T> read)
        {
            var result = new List<T>();
            using var dataStream = _dataStreamFactory.CreateDataStream(new MemoryStream(body));
            // The loop stops when the position reaches the length. Each call of read is expected
            // to advance the position, and an empty body gives zero items.
            while (dataStream.Position != dataStream.Length)
            {
                result.Add(read(dataStream));
            }

            return result;
        }

        /// <summary>
        /// The same type is used for Accept and for Content-Type.
        /// </summary>
        private const string MediaType = "application/octet-stream";

        private readonly IConcurrentHttpClientProvider _httpClientProvider;
        private readonly IConcurrentBinaryDataStreamFactory _dataStreamFactory;
        private readonly IBranchesSerializer _branchesSerializer;
        private readonly ICommitsSerializer _commitsSerializer;
        private readonly ITransactionsSerializer _transactionsSerializer;
    }
}
