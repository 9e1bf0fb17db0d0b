using Eldeza.ModelsRepository.DataProvider;

using Prisarix.Collections.WriteProtected.Constant.Dictionary;

namespace Eldeza.Bim.Reactors.Documentation;

/// <summary>
/// Represents outer stamp numbering results calculated for one documentation view.
/// </summary>
internal readonly record struct StampSheetNumberingOfView(
  ConstantDictionary<InstanceId, string> SheetNumberByStamp,
  string? SheetCount);
