namespace Eldeza.CadCommands.ExecutionValidator;

/// <summary>
/// Decides whether a modal project document command may run: only for views of 2d view template products.
/// </summary>
public interface IConcurrentDwgViewTemplateProjectDocumentCommandExecutionValidator : IConcurrentProjectDocumentCommandExecutionValidator
{
}
