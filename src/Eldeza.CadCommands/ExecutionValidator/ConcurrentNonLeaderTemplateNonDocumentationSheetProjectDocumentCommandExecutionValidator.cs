/*
 * Allows a command only when the product is neither a leader template nor in the DocumentationSets
 * category. The checks run in order, the first failure sets the error string, and the string is
 * empty on success.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using static Eldeza.CadCommands.Resources.Strings;

namespace Eldeza.CadCommands.ExecutionValidator;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentNonLeaderTemplateNonDocumentationSheetProjectDocumentCommandExecutionValidator
    : IConcurrentNonLeaderTemplateNonDocumentationSheetProjectDocumentCommandExecutionValidator
{
    private readonly IProjectDocumentCommandExecutionValidatorCondition _nonLeaderTemplateCondition
        = new NonLeaderTemplateProjectDocumentCommandExecutionValidatorCondition();

    private readonly IProjectDocumentCommandExecutionValidatorCondition _nonDocumentationSheetCondition
        = new NonDocumentationSheetProjectDocumentCommandExecutionValidatorCondition();

    public bool CanExecute(
        ProjectDocumentCommandCanExecuteParameters parameters,
        out string errorString)
    {
        // This check runs first, so a product in both categories reports
        // LeaderTemplateProductsNotSupported. An entry without a readable category hierarchy is
        // also rejected here, because the leader-template test counts an empty entry as a match.
        if (!_nonLeaderTemplateCondition.CanExecute(parameters))
        {
            errorString = LeaderTemplateProductsNotSupported;

            return false;
        }

        if (!_nonDocumentationSheetCondition.CanExecute(parameters))
        {
            errorString = DocumentationSheetsNotSupported;

            return false;
        }

        errorString = string.Empty;

        return true;
    }
}
