using Eldeza.Core.Container;

namespace Eldeza.CadCommands.ExecutionValidator
{
    /// <summary>
    /// Помогает определять, можно ли запускать модальные команды при работе со значками проекта
    /// </summary>
    public interface IConcurrentProjectDocumentCommandExecutionValidator
    {
        /// <summary>
        /// Определяет, доступна ли модальная команда работы со значком проекта для выполнения
        /// </summary>
        /// <param name="canExecuteParameters">Параметры, предоставляемые для определения доступности 
        /// команды</param>
        /// <returns>Если команду можно выполнить — true, иначе — false</returns> 
        public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
            out string errorString);
    }
}
