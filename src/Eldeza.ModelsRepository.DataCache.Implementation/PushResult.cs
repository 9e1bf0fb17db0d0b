/*
 * Lists the three outcomes of a push: nothing changed, entry created, or entry updated.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    public enum PushResult
    {
        NothingChanged,
        DataEntryCreated,
        DataEntryUpdated
    }
}
