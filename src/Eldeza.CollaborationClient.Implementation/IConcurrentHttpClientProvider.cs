using System.Net.Http;

namespace Eldeza.CollaborationClient.Implementation
{
    /// <summary>
    ///     Поставляет HTTP-клиент, через который плагин обращается к серверу совместной работы; потокобезопасен
    /// </summary>
    public interface IConcurrentHttpClientProvider
    {
        /// <summary>
        ///     Поставляет HTTP-клиент, общий для всех запросов
        /// </summary>
        HttpClient Provide();
    }
}
