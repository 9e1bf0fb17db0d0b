/*
 * Declares handlers that receive event packs of reference collection item additions and removals
 * for product families.
 */
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider.Events;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    internal interface IConcurrentProductFamiliesDataController
    {
        void OnFamiliesAdded(
            EventPack<ReferenceCollectionFieldItemAddedEventArgs> pack);

        void OnFamiliesRemoved(
            EventPack<ReferenceCollectionFieldItemRemovedEventArgs> pack);
    }
}
