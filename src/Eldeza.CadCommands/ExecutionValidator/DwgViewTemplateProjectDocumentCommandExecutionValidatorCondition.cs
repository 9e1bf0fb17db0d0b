/*
 * Passes only when the entry's category hierarchy can be read and contains DwgViewTemplates;
 * unreadable entries fail.
 */
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadCommands.ExecutionValidator;

public sealed class DwgViewTemplateProjectDocumentCommandExecutionValidatorCondition
    : IProjectDocumentCommandExecutionValidatorCondition
{
    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters parameters)
        => parameters.ProductDataEntry.IsEntryOfGivenCategoryProduct(BuiltInCategories.DwgViewTemplates);
}
