/*
 * Rejects commands on leader template products with LeaderTemplateProductsNotSupported and leaves
 * the error string empty when the command is allowed. Entries whose product data or category
 * hierarchy cannot be read are rejected too, because the condition negates a test that returns
 * true for empty entries.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using static Eldeza.CadCommands.Resources.Strings;

namespace Eldeza.CadCommands.ExecutionValidator;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentNonLeaderTemplateProjectDocumentCommandExecutionValidator
    : IConcurrentNonLeaderTemplateProjectDocumentCommandExecutionValidator
{
    private readonly IProjectDocumentCommandExecutionValidatorCondition _condition
        = new NonLeaderTemplateProjectDocumentCommandExecutionValidatorCondition();

    public bool CanExecute(
        ProjectDocumentCommandCanExecuteParameters parameters,
        out string errorString)
    {
        if (!_condition.CanExecute(parameters))
        {
            errorString = LeaderTemplateProductsNotSupported;

            return false;
        }

        errorString = string.Empty;

        return true;
    }
}
