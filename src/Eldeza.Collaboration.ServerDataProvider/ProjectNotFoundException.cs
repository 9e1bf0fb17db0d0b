using System;

namespace Eldeza.Collaboration.ServerDataProvider
{
    /// <summary>
    ///     Проекта с заданным именем на сервере нет
    /// </summary>
    public sealed class ProjectNotFoundException : Exception
    {
        /// <summary>
        ///     Создаёт исключение
        /// </summary>
        /// <param name="project">имя проекта</param>
        public ProjectNotFoundException(string project)
            : base($"The project '{project}' does not exist on the server")
        {
            Guard.ThrowIf.Argument.IsNull(project, nameof(project));
        }
    }
}
