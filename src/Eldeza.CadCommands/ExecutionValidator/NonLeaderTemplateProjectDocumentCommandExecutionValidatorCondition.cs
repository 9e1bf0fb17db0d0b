/*
 * Passes only for readable entries outside LeaderTemplates; empty entries fail because the negated
 * test returns true for them.
 */
namespace Eldeza.CadCommands.ExecutionValidator;

public sealed class NonLeaderTemplateProjectDocumentCommandExecutionValidatorCondition
    : IProjectDocumentCommandExecutionValidatorCondition
{
    public bool CanExecute(ProjectDocumentCommandCanExecuteParameters parameters)
        => !parameters.ProductDataEntry.IsEntryOfLeaderTemplateProductOrEmpty();
}
