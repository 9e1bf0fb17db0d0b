using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.DataRequirements;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.ObjectsProperties;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

/// <inheritdoc />
[SpecificFamilyObjectInstanceDataBuilder]
internal sealed class SpaceGraphicModelDataBuilder : SpecificFamilyDataBuilderBase<ISpaceGraphicModel>
{
    /// <inheritdoc />
    protected override void SetData(IRepositoryReadAccess readAccess, ISpaceGraphicModel facade, ObjectInstanceDataTransferObjectBuilder builder, IfcProjectDataTransferObjectBuilder ifcProjectDtoBuilder)
    {
    }

    /// <inheritdoc />
    protected override void SetData(ISpaceGraphicModel facade, ObjectTypeDataTransferObjectBuilder builder)
    {
    }
}
