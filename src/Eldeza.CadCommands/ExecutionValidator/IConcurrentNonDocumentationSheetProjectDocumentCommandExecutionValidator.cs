namespace Eldeza.CadCommands.ExecutionValidator;

/// <summary>
/// Decides whether a modal project document command may run: for any product but documentation sheets.
/// </summary>
public interface IConcurrentNonDocumentationSheetProjectDocumentCommandExecutionValidator : IConcurrentProjectDocumentCommandExecutionValidator
{
}
