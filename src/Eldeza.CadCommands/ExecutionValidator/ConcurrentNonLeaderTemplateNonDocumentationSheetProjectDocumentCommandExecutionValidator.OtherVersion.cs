using Eldeza.Core.Container;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadCommands.ExecutionValidator
{
    /// <summary>
    /// Потокобезопасный класс, помогающий определять, можно ли запускать модальные команды для листов 
    /// не документов, размещаемых согласно шаблонам "лист не документ прочее не лидер"
    /// </summary>
    [Interceptable(typeof(CallLoggerInterceptor))]
    [WithProxy]
    public sealed class ConcurrentNonLeaderTemplateNonDocumentationSheetProjectDocumentCommandExecutionValidator :
        IConcurrentNonLeaderTemplateNonDocumentationSheetProjectDocumentCommandExecutionValidator
    {

        /// <summary>
        /// Blocks only when all of these hold: the document is linked, is Pdf, its usage kind is
        /// not Other, and its group's sheet leader template type is NonLeader.
        /// </summary>
        public bool CanExecute(
            ProjectDocumentCommandCanExecuteParameters canExecuteParameters, out string errorString)
        {
            errorString = null!;
            // As in the other validators, an unlinked document always passes, so this rule
            // applies only to linked documents.
            if (!canExecuteParameters.IsLinked ||
                canExecuteParameters.ProjectDocumentType != ProjectDocumentType.Pdf ||
                canExecuteParameters.ProjectDocumentUsageGroupKind == ProjectDocumentUsageKind.Other ||
                canExecuteParameters.ProjectDocumentGroup.NonDocumentationSheetLeaderTemplateType !=
                NonDocumentationSheetLeaderTemplateType.NonLeader)
            {
                return true;
            }

            // The message is shown to the user; keep it in step with the four conditions above if
            // they change.
            errorString = "Команда недоступна для листов не документов согласно групповым шаблонам," +
                " согласно индивидуальному шаблону которых эти листы будут вставлены в проект в " +
                "качестве внешней ссылки как pdf и tiff и не относящихся к прочим документам.";
            return false;
        }
    }
}
