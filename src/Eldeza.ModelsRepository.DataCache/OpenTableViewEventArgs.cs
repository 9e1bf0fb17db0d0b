/*
 * Event payload carrying the identifier of the view to open as a table.
 */
namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class OpenTableViewEventArgs : EventArgs
    {
        public OpenTableViewEventArgs(DataProvider.ViewId viewId)
        {
            ViewId = viewId;
        }

        public DataProvider.ViewId ViewId { get; }
    }
}
