/*
 * Sets a room's number and name on the room builder from a room family and keeps any values
 * already present; its object-type override is empty, so object-type data is left unchanged.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.DefaultPass;

/// <summary>
/// A <see cref="IRoom"/> family data builder.
/// </summary>
[DefaultAttributesFamilyDataBuilder]
internal sealed class RoomDataBuilder : DefaultAttributesFamilyDataBuilderBase<IRoom>
{
    /// <inheritdoc/>
    protected override void SetData(InstanceFamilyBuildingContext context, IRoom facade)
    {
        ThrowIf.Argument.IsNull(context);
        ThrowIf.Argument.IsNull(facade);

        var instanceBuilder = context.InstanceBuilder;
        // As in the common-pass geometry builder, an instance without a room builder is skipped.
        if (instanceBuilder.Room is not {} roomBuilder)
        {
            return;
        }

        // Number and name are filled separately, so a builder that already has a name but no
        // number gets only the number.
        roomBuilder.Number ??= facade.Number;
        roomBuilder.Name ??= facade.Name;
    }

    /// <inheritdoc/>
    protected override void SetData(IRoom facade, ObjectTypeDataTransferObjectBuilder builder)
    {
    }
}
