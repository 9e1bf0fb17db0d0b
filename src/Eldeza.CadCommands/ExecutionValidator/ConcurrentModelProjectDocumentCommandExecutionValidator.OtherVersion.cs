/*
 * Refuses a command only when the document is linked into the project and its type is Model. The
 * group and the usage kind are not checked.
 */
using Eldeza.Core.Container;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadCommands.ExecutionValidator
{
    /// <summary>
    /// Потокобезопасный класс, помогающий определять, можно ли запускать модальные команды при 
    /// вставке в проект модели
    /// </summary>
    [Interceptable(typeof(CallLoggerInterceptor))]
    [WithProxy]
    public sealed class ConcurrentModelProjectDocumentCommandExecutionValidator :
        IConcurrentModelProjectDocumentCommandExecutionValidator
    {
        public bool CanExecute(
            ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
        {
            // The out value must be assigned on every path, and callers get null when the command
            // is allowed.
            errorString = null!;
            if (canExecuteParameters.IsLinked &&
                canExecuteParameters.ProjectDocumentType == ProjectDocumentType.Model)
            {
                errorString = "Команда недоступна для вставленной в проект в качестве внешней ссылки " +
                    "модели.";
                return false;
            }

            // Unlinked models and linked documents of any other type reach this line.
            return true;
        }
    }
}
