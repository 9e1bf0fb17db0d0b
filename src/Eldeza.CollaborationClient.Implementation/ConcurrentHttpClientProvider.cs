using System;
using System.Net.Http;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Logging;

namespace Eldeza.CollaborationClient.Implementation
{
    /// <summary>
    ///     Держит один HTTP-клиент на всё приложение (HttpClient потокобезопасен и рассчитан на повторное использование)
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    [LogCalls]
    public sealed class ConcurrentHttpClientProvider : IConcurrentHttpClientProvider, IDisposable
    {
        /// <summary>
        ///     Поставляет HTTP-клиент, общий для всех запросов
        /// </summary>
        public HttpClient Provide() => _httpClient;

        /// <summary>
        ///     Освобождает HTTP-клиент
        /// </summary>
        public void Dispose() => _httpClient.Dispose();

        private readonly HttpClient _httpClient = new();
    }
}
