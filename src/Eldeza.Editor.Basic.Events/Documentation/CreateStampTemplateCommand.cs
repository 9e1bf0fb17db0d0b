/*
 * Holds the name of a new stamp template, passed with a resource string to
 * CreateProductCommandBase.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class CreateStampTemplateCommand : CreateProductCommandBase
{
    public CreateStampTemplateCommand(string name)
        : base(name, Strings.CreateStampTemplate)
    {
        // Null name throws after the base has it.
        Guard.ThrowIf.Argument.IsNull(name);
    }
}
