/*
 * Assigns a family instance to its selected system during the default pass by calling
 * TryAssignSystem on the project builder. Unlike the building and level builders, it checks for no
 * empty value first. The type-level SetData adds nothing.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.Products;
using Prisarix.Common.Core;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

/// <inheritdoc />
[SpecificFamilyObjectInstanceDataBuilder]
internal sealed class CurrentSystemSelectionDataBuilder : SpecificFamilyDataBuilderBase<ICurrentSystemSelection>
{
    /// <inheritdoc />
    protected override void SetData(IRepositoryReadAccess readAccess, ICurrentSystemSelection facade,
        ObjectInstanceDataTransferObjectBuilder builder, IfcProjectDataTransferObjectBuilder ifcProjectDtoBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(ifcProjectDtoBuilder);
        Guard.ThrowIf.Argument.IsNull(facade);
        // The read access is checked here because it is passed straight on to TryAssignSystem.
        Guard.ThrowIf.Argument.IsNull(readAccess);

        // The raw SystemId is wrapped in a new InstanceId, and the family's bottom id is made
        // untyped.
        ifcProjectDtoBuilder.TryAssignSystem(readAccess, facade.FamilyId.GetBottomInstanceId().AsUntyped(),
            new InstanceId(facade.SystemId));
    }

    /// <inheritdoc />
    protected override void SetData(ICurrentSystemSelection facade, ObjectTypeDataTransferObjectBuilder builder)
    {
    }
}
