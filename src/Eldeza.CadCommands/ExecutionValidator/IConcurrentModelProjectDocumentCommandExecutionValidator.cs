namespace Eldeza.CadCommands.ExecutionValidator;

/// <summary>
/// Decides whether a modal project document command may run: for model products: neither template products nor documentation sheets.
/// </summary>
public interface IConcurrentModelProjectDocumentCommandExecutionValidator : IConcurrentProjectDocumentCommandExecutionValidator
{
}
