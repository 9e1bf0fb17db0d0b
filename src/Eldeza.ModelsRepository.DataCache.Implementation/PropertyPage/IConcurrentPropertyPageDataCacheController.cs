/*
 * Declares property page cache handlers that receive event packs of family composition additions
 * to and removals from reference collections.
 */
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider.Events;

namespace Eldeza.ModelsRepository.DataCache.Implementation.PropertyPage
{
    internal interface IConcurrentPropertyPageDataCacheController
    {
        void OnFamilyCompositionAdded(
            EventPack<ReferenceCollectionFieldItemAddedEventArgs> pack);

        void OnFamilyCompositionRemoved(
            EventPack<ReferenceCollectionFieldItemRemovedEventArgs> pack);
    }
}
