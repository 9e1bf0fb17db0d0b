/*
 * Holds the view id of a reference document to remove; it returns EmptyOutput and takes no other
 * options.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class RemoveReferenceDocumentCommand : IRepositoryCommand<EmptyOutput>
{
    public RemoveReferenceDocumentCommand(ViewId viewId)
    {
        ViewId = viewId;
    }

    public ViewId ViewId { get; }

    public string Name => Strings.RemoveReferenceDocumentCommand;
}
