using Eldeza.ModelsRepository.BasicData.Building;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.CommonPass;

/// <summary>
/// No overrides; the common base behaviour covers building selection.
/// </summary>
[CommonInstanceFamilyDataBuilder]
internal sealed class CurrentBuildingSelectionDataBuilder : CommonInstanceFamilyDataBuilderBase<ICurrentBuildingSelection>
{
}
