using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ServerUtils.Trace.ConnectToTraceHandler
{
    /// <summary>
    /// Применяет все обработчики подключения к трассе по очереди.
    /// </summary>
    public interface IConcurrentConnectionToTraceHandlerAggregator
    {
        /// <summary>
        /// Применить все обработчики подключения.
        /// </summary>
        /// <param name="writeAccess">Доступ к новой ревизии репозитория</param>
        /// <param name="instanceThatConnectedId">Идентификатор экземпляра, с которого начато подключение</param>
        /// <param name="victimId">Идентификатор экземпляра, который подключают к трассе</param>
        void ApplyAll(RepositoryWriteAccess writeAccess, ProductInstanceId instanceThatConnectedId, ProductInstanceId victimId);
    }
}
