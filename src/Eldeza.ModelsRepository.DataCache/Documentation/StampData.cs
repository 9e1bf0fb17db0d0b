/*
 * Bundles the cache entries that make up one stamp: grip groups, the family entry, source texts,
 * optional sheet sources and owner stamp, and whether placement is overridden. InnerCacheEntries
 * flattens these into a single sequence of the entries the stamp depends on.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.BasicData.Grips;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public sealed class StampData : IStampData {
  public StampData(
      IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
      IDataCacheEntry<IStamp> familyCache,
      IDataCacheEntry<StampSourceTexts> stampTexts,
      IDataCacheEntry<DocumentationSheetStampSources>? sheetSources,
      IDataCacheEntry<IStamp>? ownerStamp,
      bool isPlacementOverridden) {

    // Only grips and stampTexts are checked here, since InnerCacheEntries iterates grips and
    // yields StampTexts without a null test.
    Guard.ThrowIf.Argument.IsNull(grips);
    Guard.ThrowIf.Argument.IsNull(stampTexts);
    Grips = grips;
    FamilyCache = familyCache;
    StampTexts = stampTexts;
    SheetSources = sheetSources;
    OwnerStamp = ownerStamp;
    IsPlacementOverridden = isPlacementOverridden;
  }

  public IReadOnlyList<IDataCacheEntry<GripGroup>> Grips { get; }
  public IDataCacheEntry<IStamp> FamilyCache { get; }
  public IDataCacheEntry<StampSourceTexts> StampTexts { get; }
  public IDataCacheEntry<DocumentationSheetStampSources>? SheetSources { get; }
  public IDataCacheEntry<IStamp>? OwnerStamp { get; }
  public bool IsPlacementOverridden { get; }

  /// <summary>
  /// The order is the family entry, then grips in list order, then sheet sources, texts and owner
  /// stamp, with any null family, sheet-sources or owner entry left out. With two grips and no
  /// optional entries, for example, it yields family, grip 0, grip 1, texts.
  /// </summary>
  public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries {
    get {
      if (FamilyCache != null)
        yield return FamilyCache;
      foreach (var grip in Grips)
        yield return grip;
      if (SheetSources != null)
        yield return SheetSources;
      yield return StampTexts;
      if (OwnerStamp != null)
        yield return OwnerStamp;
    }
  }
}
