using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Bim.Reactors.Documentation;

/// <summary>
/// Contains read-only runtime numbering results for outer stamps calculated
/// from ordered documentation views.
/// </summary>
internal readonly struct StampSheetNumbering
{
  private StampSheetNumbering(ConstantDictionary<InstanceId, string> sheetNumberByStamp,
                              ConstantDictionary<InstanceId, string> sheetCountByView)
  {
    SheetNumberByStamp = sheetNumberByStamp;
    SheetCountByView   = sheetCountByView;
  }


  /// <summary>
  /// Gets the calculated sheet number for each outer stamp.
  /// </summary>
  public ConstantDictionary<InstanceId, string> SheetNumberByStamp { get; }

  /// <summary>
  /// Gets the calculated sheets count string for each view.
  /// </summary>
  public ConstantDictionary<InstanceId, string> SheetCountByView { get; }


  /// <summary>
  /// Calculates sheet numbering of all views using outer stamp numbering rules.
  /// </summary>
  /// <param name="viewsInSetOrder">Views ordered by the resolved set order.</param>
  /// <param name="mainSet">Sheet or document numbering of the main set.</param>
  /// <returns>Numbering data used when rendering outer stamps.</returns>
  public static StampSheetNumbering Create(
                                ReadOnlyList<ViewInSetOrder> viewsInSetOrder,
                                MainSetSheetOrDocumentNumbering mainSet)
  {
    // Rejects a default list before iteration.
    Guard.ThrowIf.Argument.IsStructNotInitialized(viewsInSetOrder.IsValid, nameof(viewsInSetOrder));

    ConstantDictionary<InstanceId, string>.Builder sheetNumberByStampBuilder =
      ConstantDictionary.CreateBuilder<InstanceId, string>();

    ConstantDictionary<InstanceId, string>.Builder sheetCountByViewBuilder =
      ConstantDictionary.CreateBuilder<InstanceId, string>();

    // Views are processed in set order; each view's rules come from its subtype.
    foreach (ViewInSetOrder viewInSetOrder in viewsInSetOrder)
    {
      StampSheetNumberingOfView numberingOfView =
        ViewNumberingRules
          .FromSubtype(viewInSetOrder.Subtype)
          .GetStampSheetNumbering(viewInSetOrder, mainSet);

      // Add is used, so a stamp numbered by two views would not be merged silently.
      foreach (KeyValuePair<InstanceId, string> numberItem in numberingOfView.SheetNumberByStamp)
        sheetNumberByStampBuilder.Add(numberItem.Key, numberItem.Value);

      // Views with no sheet count are left out of the dictionary rather than stored with a null
      // value.
      if (numberingOfView.SheetCount is not null)
        sheetCountByViewBuilder.Add(viewInSetOrder.Id, numberingOfView.SheetCount);
    }

    // The builders are moved into constant dictionaries and are not used after this point.
    return new StampSheetNumbering(sheetNumberByStampBuilder.MoveToConstant(),
                                  sheetCountByViewBuilder.MoveToConstant());
  }
}
