/*
 * Allows a command only for products that are neither templates nor in the DocumentationSets
 * category. The first failed check sets the error string, which is empty on success.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Interceptors;
using static Eldeza.CadCommands.Resources.Strings;

namespace Eldeza.CadCommands.ExecutionValidator;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentModelProjectDocumentCommandExecutionValidator
    : IConcurrentModelProjectDocumentCommandExecutionValidator
{
    private readonly IProjectDocumentCommandExecutionValidatorCondition _nonTemplateCondition
        = new NonTemplateProjectDocumentCommandExecutionValidatorCondition();

    private readonly IProjectDocumentCommandExecutionValidatorCondition _nonDocumentationSheetCondition
        = new NonDocumentationSheetProjectDocumentCommandExecutionValidatorCondition();

    public bool CanExecute(
        ProjectDocumentCommandCanExecuteParameters parameters,
        out string errorString)
    {
        // This check runs first, so a product failing both checks gets
        // TemplateProductsNotSupported. An entry whose category hierarchy is unreadable also fails
        // here, because the underlying test treats an empty entry as a template.
        if (!_nonTemplateCondition.CanExecute(parameters))
        {
            errorString = TemplateProductsNotSupported;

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
