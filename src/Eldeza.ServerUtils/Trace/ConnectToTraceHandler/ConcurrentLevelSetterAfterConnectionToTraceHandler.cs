using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Utils;

namespace Eldeza.ServerUtils.Trace.ConnectToTraceHandler
{
    /// <summary>
    /// One instance per project lifetime scope, so the handler is shared by every connection made
    /// within the same project.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentLevelSetterAfterConnectionToTraceHandler : IConcurrentConnectionToTraceHandler
    {

        /// <summary>
        /// Обработчик
        /// </summary>
        /// <param name="instanceThatConnectedId">Идентификатор экземпляра, на котором была нажата комбинация клавиш CTRL+ПКМ</param>
        /// <param name="victimId">Идентификатор экземпляра, который подключают к трассе</param>
        /// <param name="writeAccess">Доступ к новой ревизии репозитория</param>
        public void Handle(RepositoryWriteAccess writeAccess, ProductInstanceId instanceThatConnectedId, ProductInstanceId victimId)
        {
            // Copies the level from the instance the connection was started on onto the victim,
            // inside the same write revision as the connection itself.
            CurrentLevelHelper.ApplyLevelFromSource(writeAccess, instanceThatConnectedId, victimId);
        
        }
    }
}
