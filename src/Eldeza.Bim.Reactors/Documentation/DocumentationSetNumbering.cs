/*
 * Computes the numbering for a documentation set from four separately supplied lists of views plus
 * the stamps on each view. CreateNumbers merges the lists into one sorted sequence. Each entry is
 * tagged with its documentation subtype and number overrides and given its stamps. That sequence
 * goes to three numbering builders, whose counts and maps are packed into a
 * DocumentationSetNumbers result as read-only views.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Bim.Reactors.Documentation;

internal static class DocumentationSetNumbering
{
    public static DocumentationSetNumbers CreateNumbers
    (
        IReadOnlyCollection<ViewNumberingItem> genericSheets,
        IReadOnlyCollection<MainSetNumberingItem> mainSetSheets,
        IReadOnlyCollection<MainSetNumberingItem> mainSetDocuments,
        IReadOnlyCollection<ViewNumberingItem> attachedDocuments,
        IReadOnlyCollection<ViewStampsInPageOrder> viewsWithStamps
    )
    {
        Guard.ThrowIf.Argument.IsNull(genericSheets, nameof(genericSheets));
        Guard.ThrowIf.Argument.IsNull(mainSetSheets, nameof(mainSetSheets));
        Guard.ThrowIf.Argument.IsNull(mainSetDocuments, nameof(mainSetDocuments));
        Guard.ThrowIf.Argument.IsNull(attachedDocuments, nameof(attachedDocuments));
        Guard.ThrowIf.Argument.IsNull(viewsWithStamps, nameof(viewsWithStamps));
        // Stamps are indexed by view first so each view can pick up its own list while the merged
        // sequence is built.
        var viewsInSetOrder = GetViewsInSetOrder(genericSheets, mainSetSheets, mainSetDocuments, attachedDocuments, GetStampsByView(viewsWithStamps));
        var pageNumbering = MainSetSheetOrDocumentNumbering.Create(viewsInSetOrder);
        // Must follow the page numbering, which it receives as input.
        var stampPageNumbering = StampSheetNumbering.Create(viewsInSetOrder, pageNumbering);
        var setNumbering = WholeSetPageNumbering.Create(viewsInSetOrder);
        return new DocumentationSetNumbers
        (
            pageNumbering.Count,
            pageNumbering.AutoNumbers.AsReadOnly(),
            stampPageNumbering.SheetNumberByStamp.AsReadOnly(),
            setNumbering.Numbers.AsReadOnly(),
            stampPageNumbering.SheetCountByView.AsReadOnly(),
            setNumbering.Count
        );
    }

    private static Dictionary<ModelObjectId, ViewStampsInPageOrder> GetStampsByView
    (
        IReadOnlyCollection<ViewStampsInPageOrder> viewsWithStamps
    )
    {
        var stampsByView = new Dictionary<ModelObjectId, ViewStampsInPageOrder>(viewsWithStamps.Count);
        foreach (var item in viewsWithStamps)
        {
            // Add throws on a repeated view id, so each view may appear at most once among the
            // stamp inputs.
            stampsByView.Add(item.ViewObjectId, item);
        }

        return stampsByView;
    }

    private static List<ViewInSetOrder> GetViewsInSetOrder
    (
        IReadOnlyCollection<ViewNumberingItem> genericSheets,
        IReadOnlyCollection<MainSetNumberingItem> mainSetSheets,
        IReadOnlyCollection<MainSetNumberingItem> mainSetDocuments,
        IReadOnlyCollection<ViewNumberingItem> attachedDocuments,
        Dictionary<ModelObjectId, ViewStampsInPageOrder> stampsByView
    )
    {
        // Capacity is the total of the four inputs; for example 2 generic sheets, 3 main set
        // sheets and no documents give 5 entries, added as 2 GenericSheet then 3 MainSetSheet
        // items before sorting.
        var views = new List<ViewInSetOrder>(genericSheets.Count + mainSetSheets.Count + mainSetDocuments.Count + attachedDocuments.Count);
        AddViews(DocumentationSubtype.GenericSheet, genericSheets, stampsByView, views);
        AddViews(DocumentationSubtype.MainSetSheet, mainSetSheets, stampsByView, views);
        AddViews(DocumentationSubtype.MainSetDocument, mainSetDocuments, stampsByView, views);
        AddViews(DocumentationSubtype.AttachedDocument, attachedDocuments, stampsByView, views);
        // Final order comes from ViewInSetOrder's own comparison; List.Sort is unstable, so
        // entries that compare equal need not keep their insertion order.
        views.Sort();
        return views;
    }

    /// <summary>
    /// Used for generic sheets and attached documents, which carry no overrides, so both number and
    /// page number are set to Auto.
    /// </summary>
    private static void AddViews
    (
        DocumentationSubtype subtype,
        IReadOnlyCollection<ViewNumberingItem> items,
        Dictionary<ModelObjectId, ViewStampsInPageOrder> stampsByView,
        List<ViewInSetOrder> views
    )
    {
        foreach (var item in items)
        {
            views.Add
            (
                new ViewInSetOrder
                (
                    subtype,
                    item.OrderKey,
                    item.Id,
                    NumberOverride.Auto,
                    NumberOverride.Auto,
                    GetStamps(item.OrderKey, stampsByView)
                )
            );
        }
    }

    /// <summary>
    /// Main set sheets and documents keep the number and page number overrides stored on each item.
    /// </summary>
    private static void AddViews
    (
        DocumentationSubtype subtype,
        IReadOnlyCollection<MainSetNumberingItem> items,
        Dictionary<ModelObjectId, ViewStampsInPageOrder> stampsByView,
        List<ViewInSetOrder> views
    )
    {
        foreach (var item in items)
        {
            views.Add
            (
                new ViewInSetOrder
                (
                    subtype,
                    item.OrderKey,
                    item.Id,
                    item.NumberOverride,
                    item.PageNumberOverride,
                    GetStamps(item.OrderKey, stampsByView)
                )
            );
        }
    }

    private static ConstantList<StampNumberingItem> GetStamps
    (
        DocumentationSetOrderKey orderKey,
        Dictionary<ModelObjectId, ViewStampsInPageOrder> stampsByView
    )
    {
        // Looks up by the view object id inside the order key; stamp entries for views not in any
        // input list are never read.
        if (stampsByView.TryGetValue(orderKey.ViewObjectId, out var found))
        {
            return found.Stamps;
        }

        // Views with no stamp entry get ConstantList's empty list rather than null.
        return ConstantList<StampNumberingItem>.Empty;
    }
}
