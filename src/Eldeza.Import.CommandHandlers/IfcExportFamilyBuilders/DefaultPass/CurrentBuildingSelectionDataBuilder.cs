/*
 * Links a family instance to its selected building during the default pass, by asking the project
 * builder for a decompose relation between the two. The type-level SetData adds nothing.
 */
using Eldeza.ModelsRepository.BasicData.Building;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

/// <inheritdoc />
[SpecificFamilyObjectInstanceDataBuilder]
internal sealed class CurrentBuildingSelectionDataBuilder : SpecificFamilyDataBuilderBase<ICurrentBuildingSelection>
{
    /// <inheritdoc />
    protected override void SetData(IRepositoryReadAccess readAccess, ICurrentBuildingSelection facade,
        ObjectInstanceDataTransferObjectBuilder builder, IfcProjectDataTransferObjectBuilder ifcProjectDtoBuilder)
    {
        // The project builder receives the relation, so it must be present even when no relation
        // ends up being added.
        Guard.ThrowIf.Argument.IsNull(ifcProjectDtoBuilder);
        Guard.ThrowIf.Argument.IsNull(facade);
        // A building id equal to InstanceId.Empty is skipped, so an unset selection adds nothing
        // to the project builder.
        if (!facade.BuildingId.Equals(InstanceId.Empty))
        {
            // The family's id, made untyped, is the first argument and the building's id the
            // second. Both go through GetBottomInstanceId first.
            ifcProjectDtoBuilder.TryAddDecomposeRelation(facade.FamilyId.GetBottomInstanceId().AsUntyped(),
                facade.BuildingId.GetBottomInstanceId());
        }
    }

    /// <inheritdoc />
    protected override void SetData(ICurrentBuildingSelection facade, ObjectTypeDataTransferObjectBuilder builder)
    {
    }
}
