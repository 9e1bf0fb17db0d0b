/*
 * Refuses a command for a linked document that meets any of three cases: a Model whose group
 * ModelTemplateType is NoTemplate, any Pdf, or any document whose usage kind is Other. Unlinked
 * documents always pass.
 */
using Eldeza.Core.Container;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadCommands.ExecutionValidator
{
    /// <summary>
    /// Потокобезопасный класс, помогающий определять, можно ли запускать модальные команды для моделей 
    /// и листов, которые не были размещены согласно шаблонам и листов которые не документов
    /// </summary>
    [Interceptable(typeof(CallLoggerInterceptor))]
    [WithProxy]
    public sealed class ConcurrentNonTemplateProjectDocumentCommandExecutionValidator :
        IConcurrentNonTemplateProjectDocumentCommandExecutionValidator
    {
        public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
            out string errorString)
        {
            errorString = null!;
            // IsLinked gates all three alternatives. Unlike the non-leader validator, usage kind
            // Other blocks here instead of exempting. A linked Dwg with kind Other returns false,
            // while a linked Model with a NonLeader template and another kind returns true.
            if (canExecuteParameters.IsLinked &&
                ((canExecuteParameters.ProjectDocumentType == ProjectDocumentType.Model &&
                    canExecuteParameters.ProjectDocumentGroup.ModelTemplateType ==
                        ModelTemplateType.NoTemplate) ||
                    canExecuteParameters.ProjectDocumentType == ProjectDocumentType.Pdf ||
                    canExecuteParameters.ProjectDocumentUsageGroupKind == ProjectDocumentUsageKind.Other))
            {
                errorString = $"Команда недоступна для моделей, согласно шаблонам которых размещаются " +
                    $"листы не документов, для вставленных в проект в качестве внешней ссылки листов не " +
                    $"документов как тифф и пдф и для листов непосредственно в папке проекта, " +
                    $"содержащих в имени слово «сборочный», «общий», «схема» или условное наименование " +
                    $"изделия, шаблон листов которых является прочими документами, для которых также " +
                    $"отсутствуют индивидуальные шаблоны.";
                return false;
            }

            // errorString stays null on this path.
            return true;
        }
    }
}
