namespace Eldeza.CadCommands.ExecutionValidator;

/// <summary>
/// Decides whether a modal project document command may run: only for documentation sheet products.
/// </summary>
public interface IConcurrentDocumentationSheetProjectDocumentCommandExecutionValidator : IConcurrentProjectDocumentCommandExecutionValidator
{
}
