/*
 * Holds the request to create a documentation set inside a project, given the project id and a
 * mark string.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class CreateDocumentationSetCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public CreateDocumentationSetCommand(ProductId projectId, string mark)
    {
        // A null mark throws; the project id is stored without a check.
        Guard.ThrowIf.Argument.IsNull(mark);
        ProjectId = projectId;
        Mark = mark;
    }

    public ProductId ProjectId { get; }
    public string Mark { get; }

    public string Name => Strings.AddDocumentationSetCommand;
}
