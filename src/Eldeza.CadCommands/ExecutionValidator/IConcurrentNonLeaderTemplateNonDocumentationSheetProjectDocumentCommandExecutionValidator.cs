namespace Eldeza.CadCommands.ExecutionValidator;

/// <summary>
/// Decides whether a modal project document command may run: for any product but leader templates and documentation sheets.
/// </summary>
public interface IConcurrentNonLeaderTemplateNonDocumentationSheetProjectDocumentCommandExecutionValidator : IConcurrentProjectDocumentCommandExecutionValidator
{
}
