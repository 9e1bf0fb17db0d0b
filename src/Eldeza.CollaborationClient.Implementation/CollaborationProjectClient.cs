/*
 * Sends requests to a collaboration server's project routes: a POST to api/projects/{name} creates
 * a project, and a GET to api/projects lists project names as JSON. The server address is passed
 * into each call rather than stored. A trailing '/' is trimmed from it, so "srv/" and "srv" give
 * the same URL. Each call takes an HttpClient from the provider. A response whose status is not a
 * success becomes ServerApiException, carrying the response text.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using Eldeza.Collaboration.Server.Shared;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Logging;

namespace Eldeza.CollaborationClient.Implementation
{
    /// <summary>
    ///     Клиент проектов сервера совместной работы: обращается к маршруту api/projects/{проект} сервера, адрес которого
    ///     передан в вызов
    /// </summary>
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    [LogCalls]
    internal sealed class CollaborationProjectClient : ICollaborationProjectClient
    {
        public CollaborationProjectClient(IConcurrentHttpClientProvider httpClientProvider)
        {
            Guard.ThrowIf.Argument.IsNull(httpClientProvider, nameof(httpClientProvider));

            _httpClientProvider = httpClientProvider;
        }

        /// <summary>
        /// The POST has no body, and the response body is read only when the status is not a
        /// success.
        /// </summary>
        public async Task CreateProjectAsync(string serverUrl, string projectName, CancellationToken cancellationToken)
        {
            Guard.ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));
            Guard.ThrowIf.Argument.IsNull(projectName, nameof(projectName));

            // EscapeDataString keeps the project name inside one path segment: "a b" becomes
            // "a%20b" and "a/b" becomes "a%2Fb".
            using var request = new HttpRequestMessage(HttpMethod.Post,
                $"{serverUrl.TrimEnd('/')}/api/projects/{Uri.EscapeDataString(projectName)}");
            using var response = await _httpClientProvider.Provide().SendAsync(request, cancellationToken).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                var text = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
                // The message falls back in order: the body text if it is not blank, then the
                // reason phrase, then the status code name, such as NotFound.
                throw new ServerApiException(string.IsNullOrWhiteSpace(text) ? response.ReasonPhrase ?? response.StatusCode.ToString() : text);
            }
        }

        /// <summary>
        ///     Читает маршрут api/projects: имена проектов сервера списком JSON
        /// </summary>
        public async Task<IReadOnlyList<string>> GetProjectsAsync(string serverUrl, CancellationToken cancellationToken)
        {
            Guard.ThrowIf.Argument.IsNull(serverUrl, nameof(serverUrl));

            using var request = new HttpRequestMessage(HttpMethod.Get, $"{serverUrl.TrimEnd('/')}/api/projects");
            using var response = await _httpClientProvider.Provide().SendAsync(request, cancellationToken).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                var text = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
                throw new ServerApiException(string.IsNullOrWhiteSpace(text) ? response.ReasonPhrase ?? response.StatusCode.ToString() : text);
            }

            // ReadFromJsonAsync returns null for a JSON null body, and that case yields an empty
            // list instead.
            return await response.Content.ReadFromJsonAsync<List<string>>(cancellationToken).ConfigureAwait(false) ?? new List<string>();
        }

        private readonly IConcurrentHttpClientProvider _httpClientProvider;
    }
}
