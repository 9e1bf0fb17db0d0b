using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ServerUtils.Trace.ConnectToTraceHandler
{
    /// <summary>
    /// Обработчик подключения экземпляра к трассе: доводит подключённый экземпляр после подключения.
    /// </summary>
    public interface IConcurrentConnectionToTraceHandler
    {
        /// <summary>
        /// Обработать подключение.
        /// </summary>
        /// <param name="writeAccess">Доступ к новой ревизии репозитория</param>
        /// <param name="instanceThatConnectedId">Идентификатор экземпляра, с которого начато подключение</param>
        /// <param name="victimId">Идентификатор экземпляра, который подключают к трассе</param>
        void Handle(RepositoryWriteAccess writeAccess, ProductInstanceId instanceThatConnectedId, ProductInstanceId victimId);
    }
}
