using Eldeza.ModelsRepository.BasicData.Levels;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.CommonPass;

/// <summary>
/// No overrides; the common base behaviour covers the current storey reference.
/// </summary>
[CommonInstanceFamilyDataBuilder]
internal sealed class CurrentLevelSelectionFamilyDataBuilder : CommonInstanceFamilyDataBuilderBase<IProductCurrentLevel>
{
}
