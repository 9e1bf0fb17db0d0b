/*
 * Refuses a command only when five conditions hold together: the document is linked, its type is
 * Model or Pdf, its usage kind is not Other, and its group has both ModelTemplateType and
 * NonDocumentationSheetLeaderTemplateType set to NonLeader. The Russian error text comes back
 * through errorString, which stays null in every other case.
 */
using Eldeza.Core.Container;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadCommands.ExecutionValidator
{
    /// <summary>
    /// Потокобезопасный класс, помогающий определять, можно ли запускать модальные команды для моделей 
    /// и листов не документов, размещаемых согласно шаблонам "нелидер"
    /// </summary>
    [Interceptable(typeof(CallLoggerInterceptor))]
    [WithProxy]
    public sealed class ConcurrentNonLeaderTemplateProjectDocumentCommandExecutionValidator :
        IConcurrentNonLeaderTemplateProjectDocumentCommandExecutionValidator
    {
        public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
            out string errorString)
        {
            errorString = null!;
            // Both template fields are checked whatever the document type. A linked Pdf in a group
            // whose ModelTemplateType is NonLeader but whose sheet template type is something else
            // passes. A linked Model with usage kind Other also passes, even when both fields are
            // NonLeader.
            if (canExecuteParameters.IsLinked &&
                (canExecuteParameters.ProjectDocumentType == ProjectDocumentType.Model ||
                    canExecuteParameters.ProjectDocumentType == ProjectDocumentType.Pdf) &&
                    canExecuteParameters.ProjectDocumentUsageGroupKind != ProjectDocumentUsageKind.Other &&
                    canExecuteParameters.ProjectDocumentGroup.ModelTemplateType ==
                        ModelTemplateType.NonLeader &&
                    canExecuteParameters.ProjectDocumentGroup.NonDocumentationSheetLeaderTemplateType ==
                        NonDocumentationSheetLeaderTemplateType.NonLeader)
            {
                errorString = $"Команда недоступна для моделей, согласно групповому шаблону которых " +
                    $"размещается один лист модели, и листов (кроме документов и PDF и TIFF вставленных " +
                    $"в проект в качестве внешней ссылки), согласно групповому шаблону которых " +
                    $"размещается множество листов, шаблоны листов которых не являются типовыми " +
                    $"видовыми экранами и такими листами, которые находятся в папке проекта, в имени " +
                    $"которой содержится слово «сборочный», слово «общий», слово «схема» или условное " +
                    $"наименование изделия, и которые не относятся к прочим документам.";
                return false;
            }

            // This line is reached when any one of the five conditions fails.
            return true;
        }
    }
}
