using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Bim.Reactors.Documentation;

/// <summary>
/// Represents logical numbering input for one stamp occurrence.
/// </summary>
internal readonly record struct StampNumberingItem(
  InstanceId Id,
  StampRole Role,
  NumberOverride SheetNumberOverride,
  NumberOverride PageNumberOverride);
