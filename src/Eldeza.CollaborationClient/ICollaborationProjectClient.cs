using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Eldeza.CollaborationClient
{
    /// <summary>
    ///     Клиент проектов сервера совместной работы
    /// </summary>
    public interface ICollaborationProjectClient
    {
        /// <summary>
        ///     Создаёт на сервере <paramref name="serverUrl"/> проект с именем <paramref name="projectName"/>;
        ///     ответ сервера с ошибкой — ServerApiException
        /// </summary>
        Task CreateProjectAsync(string serverUrl, string projectName, CancellationToken cancellationToken);

        /// <summary>
        ///     Имена проектов сервера <paramref name="serverUrl"/>; ответ сервера с ошибкой — ServerApiException
        /// </summary>
        Task<IReadOnlyList<string>> GetProjectsAsync(string serverUrl, CancellationToken cancellationToken);
    }
}
