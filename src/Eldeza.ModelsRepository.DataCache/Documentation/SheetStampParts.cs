/*
 * Maps each stamp part id to its cached stamp data. The constructor throws when the dictionary
 * reports IsValid as false.
 */
using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.ModelsRepository.DataCache.Documentation;

public sealed class SheetStampParts {
  public SheetStampParts(ConstantDictionary<StampPartId, IDataCacheEntry<IStampData>> parts) {
    Guard.ThrowIf.Argument.IsStructNotInitialized(parts.IsValid, nameof(parts));
    Parts = parts;
  }

  public ConstantDictionary<StampPartId, IDataCacheEntry<IStampData>> Parts { get; }
}
