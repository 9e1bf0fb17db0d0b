/*
 * Repository command that asks for the ProductId of the current trace system in the view
 * identified by ProductViewId; the id is stored without checks.
 */
using Eldeza.RepositoryCommands.Base;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Pipe.Events;

public sealed class GetCurrentTraceSystemCommand : IRepositoryCommand<ProductId>
{
    public GetCurrentTraceSystemCommand(ViewId productViewId)
    {
        ProductViewId = productViewId;
    }

    public ViewId ProductViewId { get; }

    public string Name => Resources.Strings.GetCurrentTraceSystemCommand;
}
