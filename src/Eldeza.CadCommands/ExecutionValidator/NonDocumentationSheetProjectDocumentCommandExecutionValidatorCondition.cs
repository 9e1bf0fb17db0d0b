/*
 * Negates the DocumentationSets category test, so entries whose category hierarchy cannot be read
 * pass this condition.
 */
using Eldeza.ModelsRepository.BasicData;

namespace Eldeza.CadCommands.ExecutionValidator;

public sealed class NonDocumentationSheetProjectDocumentCommandExecutionValidatorCondition
    : IProjectDocumentCommandExecutionValidatorCondition
{
    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters parameters)
        => !parameters.ProductDataEntry.IsEntryOfGivenCategoryProduct(BuiltInCategories.DocumentationSets);
}
