/*
 * Holds the code for a new documentation project, passed to CreateProductCommandBase along with
 * the resource name and also kept here as Code.
 */
using Eldeza.Editor.Basic.Events.Product;
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class CreateDocumentationProjectCommand : CreateProductCommandBase
{
    public CreateDocumentationProjectCommand(string code) : base(code, Strings.CreateDocumentationProjectCommand)
    {
        // A null code throws, after the base constructor has already received it.
        Guard.ThrowIf.Argument.IsNull(code);
        Code = code;
    }

    public string Code { get; }
}
