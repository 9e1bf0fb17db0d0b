/*
 * Passes only when the entry's category hierarchy can be read and contains DocumentationSets;
 * unreadable entries fail.
 */
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadCommands.ExecutionValidator;

public sealed class DocumentationSheetProjectDocumentCommandExecutionValidatorCondition
    : IProjectDocumentCommandExecutionValidatorCondition
{
    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters parameters)
        => parameters.ProductDataEntry.IsEntryOfGivenCategoryProduct(BuiltInCategories.DocumentationSets);
}
