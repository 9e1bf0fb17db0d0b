using Eldeza.CadPlatform.Tasks;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadCommands
{
    /// <summary>
    /// Команда проекта
    /// </summary>
    public interface IProjectCommand
    {
        /// <summary>
        /// Выполняет команду 
        /// </summary>
        /// <param name="currentDocument">Текущий документ на момент вызова команды</param>
        /// <returns>Задача</returns>
        public CadTask InvokeAsync(CadCommandEnvironmentProvider commandEnvironment,
            CadDocumentCookie currentDocument);
    }
}
