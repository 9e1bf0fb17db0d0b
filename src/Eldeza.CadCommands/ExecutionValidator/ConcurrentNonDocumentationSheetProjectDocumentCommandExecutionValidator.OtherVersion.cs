/*
 * Refuses a command only for a linked document of type Pdf, and returns false with a Russian error
 * text. Unlinked documents and linked documents of any other type pass.
 */
using Eldeza.Core.Container;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadCommands.ExecutionValidator
{
    /// <summary>
    /// Потокобезопасный класс, помогающий определять, можно ли запускать модальные команды для листов 
    /// не документов
    /// </summary>
    [Interceptable(typeof(CallLoggerInterceptor))]
    [WithProxy]
    public sealed class ConcurrentNonDocumentationSheetProjectDocumentCommandExecutionValidator :
        IConcurrentNonDocumentationSheetProjectDocumentCommandExecutionValidator
    {
        public bool CanExecute(
            ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
        {
            errorString = null!;
            // If either check fails, the command is allowed and errorString stays null. For
            // example, a linked Dwg or Model returns true.
            if (!canExecuteParameters.IsLinked ||
                canExecuteParameters.ProjectDocumentType != ProjectDocumentType.Pdf)
            {
                return true;
            }

            errorString =
                "Команда недоступна для вставленных в проект в качестве внешней ссылки PDF и TIFF.";
            return false;
        }
    }
}
