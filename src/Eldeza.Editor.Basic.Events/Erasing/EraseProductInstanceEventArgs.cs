/*
 * Names one product instance to erase by its ProductInstanceId, for use in an EraseObjectsCommand
 * list.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.Erasing;

public sealed class EraseProductInstanceEventArgs : EraseEventArgs
{
    public EraseProductInstanceEventArgs(ProductInstanceId productInstanceId)
    {
        ProductInstanceId = productInstanceId;
    }

    public ProductInstanceId ProductInstanceId { get; }
}
