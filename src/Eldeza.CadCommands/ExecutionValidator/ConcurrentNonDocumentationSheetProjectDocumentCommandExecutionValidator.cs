/*
 * Rejects project document commands on products in the DocumentationSets category with
 * DocumentationSheetsNotSupported and allows everything else. That includes entries whose product
 * data or category hierarchy cannot be read, since the condition negates a lookup that returns
 * false for them. On success the error string is empty.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using static Eldeza.CadCommands.Resources.Strings;

namespace Eldeza.CadCommands.ExecutionValidator;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentNonDocumentationSheetProjectDocumentCommandExecutionValidator
    : IConcurrentNonDocumentationSheetProjectDocumentCommandExecutionValidator
{
    private readonly IProjectDocumentCommandExecutionValidatorCondition _condition
        = new NonDocumentationSheetProjectDocumentCommandExecutionValidatorCondition();

    public bool CanExecute(
        ProjectDocumentCommandCanExecuteParameters parameters,
        out string errorString)
    {
        if (!_condition.CanExecute(parameters))
        {
            errorString = DocumentationSheetsNotSupported;

            return false;
        }

        errorString = string.Empty;

        return true;
    }
}
