/*
 * Holds the optional stamp template slots of a documentation set and exposes their cache entries.
 * Slots are visited in declaration order, and each present slot contributes its template entry
 * followed by its marker map entry, while absent slots add nothing.
 */
namespace Eldeza.ModelsRepository.DataCache.Documentation;

public sealed record DocumentationSetStampTemplateEntries(
    StampTemplateSlotEntries? MainSetTitle,
    StampTemplateSlotEntries? DocumentTitle,
    StampTemplateSlotEntries? Form3,
    StampTemplateSlotEntries? Form5,
    StampTemplateSlotEntries? Form6,
    StampTemplateSlotEntries? Inventory,
    StampTemplateSlotEntries? Approval,
    StampTemplateSlotEntries? SecondApproval,
    StampTemplateSlotEntries? ThirdApproval,
    StampTemplateSlotEntries? PageNumbering) : IDataWithInnerEntries
{
    public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
    {
        get
        {
            StampTemplateSlotEntries?[] slots = new StampTemplateSlotEntries?[]
            {
                MainSetTitle,
                DocumentTitle,
                Form3,
                Form5,
                Form6,
                Inventory,
                Approval,
                SecondApproval,
                ThirdApproval,
                PageNumbering,
            };

            // If only Form3 and Inventory are set, this yields four entries: Form3's template and
            // marker map, then Inventory's. If every slot is null, nothing is yielded.
            foreach (var slot in slots)
            {
                if (slot is not null)
                {
                    // The template is yielded before the marker map for the same slot, so the two
                    // stay adjacent in the sequence.
                    yield return slot.Template;
                    yield return slot.MarkerMap;
                }
            }
        }
    }
}
