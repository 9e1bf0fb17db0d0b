/*
 * Holds the view id of a reference document to copy; it carries nothing else and returns
 * EmptyOutput.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class CopyReferenceDocumentCommand : IRepositoryCommand<EmptyOutput>
{
    public CopyReferenceDocumentCommand(ViewId viewId)
    {
        ViewId = viewId;
    }

    public ViewId ViewId { get; }

    public string Name => Strings.CopyReferenceDocumentCommand;
}
