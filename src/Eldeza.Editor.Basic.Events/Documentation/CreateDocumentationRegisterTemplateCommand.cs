/*
 * Holds the name of a new documentation register template; the name and the resource string both
 * go to CreateProductCommandBase.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class CreateDocumentationRegisterTemplateCommand : CreateProductCommandBase
{
    public CreateDocumentationRegisterTemplateCommand(string name)
        : base(name, Strings.CreateDocumentationRegisterTemplate)
    {
        // Null name throws after the base constructor runs.
        Guard.ThrowIf.Argument.IsNull(name);
    }
}
