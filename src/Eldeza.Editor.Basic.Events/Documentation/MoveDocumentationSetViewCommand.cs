/*
 * Holds the request to move a documentation set view, given the view id and a
 * DocumentationSetViewMoveDirection value. Neither argument is checked here.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class MoveDocumentationSetViewCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public MoveDocumentationSetViewCommand(ViewId viewId, DocumentationSetViewMoveDirection direction)
    {
        ViewId = viewId;
        Direction = direction;
    }

    public ViewId ViewId { get; }
    public DocumentationSetViewMoveDirection Direction { get; }

    public string Name => Strings.MoveDocumentationSetViewCommand;
}
