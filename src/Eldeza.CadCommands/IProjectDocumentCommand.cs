using Eldeza.CadPlatform.Tasks;

namespace Eldeza.CadCommands
{
    /// <summary>
    /// Команда значка проекта
    /// </summary>
    public interface IProjectDocumentCommand
    {
        /// <summary>
        /// Выполняет команду 
        /// </summary>
        /// <param name="parameters">Параметры значка проекта</param>
        /// <returns>Задача</returns>
        public CadTask InvokeAsync(CadCommandEnvironmentProvider provider,
            ProjectDocumentCommandParameters parameters);

        /// <summary>
        /// Определяет, доступна ли команда для выполнения
        /// </summary>
        /// <param name="canExecuteParameters">Параметры, предоставляемые для определения доступности команды</param>
        /// <param name="errorString">Строка с информацией об ошибке, если команду нельзя выполнить.
        /// В противном случае значение не определено и может быть равно null</param>
        /// <returns>Если команду можно выполнить — true, иначе — false</returns> 
        public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
            out string errorString);
    }
}
