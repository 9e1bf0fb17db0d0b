/*
 * Lets a project document command run only when the product entry is in the DwgViewTemplates
 * category. Otherwise it returns false with the Only2DViewTemplateViewsSupports message. An entry
 * whose product data or category hierarchy cannot be read is rejected. On success the error string
 * is empty rather than null.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using static Eldeza.CadCommands.Resources.Strings;

namespace Eldeza.CadCommands.ExecutionValidator;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentDwgViewTemplateProjectDocumentCommandExecutionValidator
    : IConcurrentDwgViewTemplateProjectDocumentCommandExecutionValidator
{
    private readonly IProjectDocumentCommandExecutionValidatorCondition _condition
        = new DwgViewTemplateProjectDocumentCommandExecutionValidatorCondition();

    public bool CanExecute(
        ProjectDocumentCommandCanExecuteParameters parameters,
        out string errorString)
    {
        if (!_condition.CanExecute(parameters))
        {
            errorString = Only2DViewTemplateViewsSupports;

            return false;
        }

        errorString = string.Empty;

        return true;
    }
}
