/*
 * Refuses a command only for a linked DWG document whose group has the DwgViewTemplate flag set,
 * and returns false with a Russian error text. Every other combination passes.
 */
using Eldeza.Core.Container;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadCommands.ExecutionValidator
{
    /// <summary>
    /// Потокобезопасный класс, помогающий определять, можно ли запускать модальные команды при возвращении генератора шаблонов видовых экранов папки 
    /// проекта
    /// </summary>
    [Interceptable(typeof(CallLoggerInterceptor))]
    [WithProxy]
    public sealed class ConcurrentDwgViewTemplateProjectDocumentCommandExecutionValidator :
        IConcurrentDwgViewTemplateProjectDocumentCommandExecutionValidator
    {
        public bool CanExecute(ProjectDocumentCommandCanExecuteParameters canExecuteParameters,
            out string errorString)
        {
            errorString = null!;
            // Because of short-circuit evaluation, ProjectDocumentGroup is read only for linked
            // DWG documents. A linked DWG without the flag, or an unlinked document of any type,
            // returns true and leaves errorString null.
            if (!canExecuteParameters.IsLinked ||
                canExecuteParameters.ProjectDocumentType != ProjectDocumentType.Dwg ||
                !canExecuteParameters.ProjectDocumentGroup.DwgViewTemplate)
            {
                return true;
            }

            errorString = "Команда недоступна у генератора шаблонов видовых экранов папки проекта.";
            return false;
        }
    }
}
