/*
 * Assigns page numbers across a whole documentation set. Create walks the views in the order
 * given, asks the rules for each view's subtype for its pages, draws one number per page from a
 * single shared sequence, and gives that same number to every stamp on the page.
 * ViewNumberingRules maps each subtype to a shared rules instance and declares the per-subtype
 * operations for sheet numbering, page listing and number property setters.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Bim.Reactors.Documentation;

internal readonly record struct ViewNumberingItem(DocumentationSetOrderKey OrderKey, InstanceId Id);

internal readonly record struct WholeSetPageOfView(InstanceId Id, ConstantList<StampNumberingItem> StampsOnPage, NumberOverride NumberOverride);

/// <summary>
/// Numbers maps both page ids and stamp ids to their page number text, and Count is the count
/// reported by the sequence once the last page is numbered.
/// </summary>
internal readonly struct WholeSetPageNumbering
{
    private WholeSetPageNumbering(ConstantDictionary<InstanceId, string> numbers, int count)
    {
        Numbers = numbers;
        Count = count;
    }

    public ConstantDictionary<InstanceId, string> Numbers { get; }

    public int Count { get; }

    /// <summary>
    /// Numbers follow the order of the input list, so the same views in a different order get
    /// different numbers.
    /// </summary>
    public static WholeSetPageNumbering Create(ReadOnlyList<ViewInSetOrder> viewsInSetOrder)
    {
        Guard.ThrowIf
            .Argument.IsStructNotInitialized(viewsInSetOrder.IsValid, nameof(viewsInSetOrder));

        var pageNumberingItems = ConstantDictionary.CreateBuilder<InstanceId, string>(0);
        var sequence = new NumberSequence();

        foreach (var view in viewsInSetOrder)
        {
            var rules = ViewNumberingRules.FromSubtype(view.Subtype);
            var pages = rules.GetWholeSetPages(view);

            foreach (var page in pages)
            {
                // One sequence serves every view, so numbering continues across view boundaries,
                // and each page's override is passed in to shape the number it receives.
                var number = sequence.Next(page.NumberOverride);
                pageNumberingItems.Add(page.Id, number);

                // Each stamp receives the number of the page it sits on, not a number of its own.
                foreach (var stamp in page.StampsOnPage)
                    pageNumberingItems.Add(stamp.Id, number);
            }
        }

        // Count comes from the sequence rather than from the dictionary, because the dictionary
        // also holds the stamp entries.
        return new WholeSetPageNumbering(pageNumberingItems.MoveToConstant(), sequence.Count);
    }
}

internal abstract class ViewNumberingRules
{
    public abstract bool IsInMainSet { get; }

    public abstract StampSheetNumberingOfView GetStampSheetNumbering(ViewInSetOrder view, MainSetSheetOrDocumentNumbering mainSet);

    public abstract ConstantList<WholeSetPageOfView> GetWholeSetPages(ViewInSetOrder view);

    public abstract ICustomPropertyInstanceValueSetter CreateSheetNumberSetter(FamilyId viewFamilyId, FamilyId stampId, StampRole stampRole);

    public abstract ICustomPropertyInstanceValueSetter? CreatePageNumberSetter(FamilyId viewFamilyId, FamilyId stampId);

    /// <summary>
    /// Any subtype not listed, including an undefined enum value, throws
    /// ArgumentOutOfRangeException carrying the offending value.
    /// </summary>
    public static ViewNumberingRules FromSubtype(DocumentationSubtype subtype)
    {
        return subtype switch
        {
            DocumentationSubtype.Generic => GenericNumberingRules.Instance,
            DocumentationSubtype.MainSet => MainSetSheetNumberingRules.Instance,
            DocumentationSubtype.MainSetDocument => DocumentNumberingRules.MainSetDocument,
            DocumentationSubtype.AttachedDocument => DocumentNumberingRules.AttachedDocument,
            _ => throw new ArgumentOutOfRangeException(nameof(subtype), subtype, default)
        };
    }

    /// <summary>
    /// When the sheet override is not counted, the page override is replaced by NotCounted whatever
    /// it holds; otherwise it passes through unchanged. So an uncounted sheet never yields a
    /// counted page.
    /// </summary>
    protected static NumberOverride GetPageNumberOverride
    (
        NumberOverride sheetNumberOverride,
        NumberOverride pageNumberOverride
    ) =>
        sheetNumberOverride.IsCounted
            ? pageNumberOverride
            : NumberOverride.NotCounted;
}
