/*
 * Event payload carrying the identifier of the document whose specification data should be opened.
 */
namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class OpenSpecificationDataEventArgs : EventArgs
    {
        public OpenSpecificationDataEventArgs(DataProvider.ViewId documentId)
        {
            DocumentId = documentId;
        }

        public DataProvider.ViewId DocumentId { get; }
    }
}
