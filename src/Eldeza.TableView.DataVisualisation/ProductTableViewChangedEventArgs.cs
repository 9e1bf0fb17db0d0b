/*
 * Event data that carries only the ViewId of a product table view, set once in the constructor.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.TableView.DataVisualisation;

internal sealed class ProductTableViewChangedEventArgs : EventArgs
{
    public ProductTableViewChangedEventArgs(ViewId viewId)
    {
        ViewId = viewId;
    }

    public ViewId ViewId { get; }
}
