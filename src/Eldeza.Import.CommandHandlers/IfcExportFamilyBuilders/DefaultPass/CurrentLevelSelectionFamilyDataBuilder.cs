/*
 * Links a family instance to its selected level during the default pass, by requesting a
 * contained-in relation on the project builder. Only instance data is touched; the type-level
 * SetData adds nothing.
 */
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

/// <inheritdoc />
[SpecificFamilyObjectInstanceDataBuilder]
internal sealed class CurrentLevelSelectionFamilyDataBuilder : SpecificFamilyDataBuilderBase<IProductCurrentLevel>
{
    /// <inheritdoc />
    protected override void SetData(IRepositoryReadAccess readAccess, IProductCurrentLevel facade,
        ObjectInstanceDataTransferObjectBuilder builder, IfcProjectDataTransferObjectBuilder ifcProjectDtoBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(ifcProjectDtoBuilder);
        Guard.ThrowIf.Argument.IsNull(facade);

        // A LevelId equal to InstanceId.Empty is skipped, so an unset level adds no relation.
        if (!facade.LevelId.Equals(InstanceId.Empty))
        {
            // The family's bottom id, made untyped, is the contained element and the level's
            // bottom id is the container.
            ifcProjectDtoBuilder.TryAddContainedInRelation(facade.FamilyId.GetBottomInstanceId().AsUntyped(),
                facade.LevelId.GetBottomInstanceId());
        }
    }

    /// <inheritdoc />
    protected override void SetData(IProductCurrentLevel facade, ObjectTypeDataTransferObjectBuilder builder)
    {
    }
}
