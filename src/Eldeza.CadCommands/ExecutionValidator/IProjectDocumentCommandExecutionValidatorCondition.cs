namespace Eldeza.CadCommands.ExecutionValidator
{
    /// <summary>
    /// Определяет логическое условие, при выполнении которого срабатывает помощник определения,
    /// можно ли запускать модальные команды работы со значками проекта
    /// </summary>
    public interface IProjectDocumentCommandExecutionValidatorCondition
    {
        /// <summary>
        /// Определяет, доступна ли модальная команда работы со значком проекта для выполнения
        /// </summary>
        /// <param name="parameters">Параметры, предоставляемые для определения доступности 
        /// команды</param>
        /// <returns>Если команду можно выполнить — true, иначе — false</returns> 
        public bool CanExecute(ProjectDocumentCommandCanExecuteParameters parameters);
    }
}
