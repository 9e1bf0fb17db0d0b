/*
 * Assigns the system given by the facade's SystemId to the composition being built, wrapping the
 * raw id in an InstanceId and reading through the context's read access.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.CommonPass;

/// <summary>
/// A <see cref="ICurrentSystemSelection"/> family data builder.
/// </summary>
[CommonInstanceFamilyDataBuilder]
internal sealed class CurrentSystemSelectionDataBuilder : CommonInstanceFamilyDataBuilderBase<ICurrentSystemSelection>
{
    /// <inheritdoc/>
    protected override void SetData(InstanceFamilyBuildingContext context, ICurrentSystemSelection facade)
    {
        ThrowIf.Argument.IsNull(context);
        ThrowIf.Argument.IsNull(facade);

        // The Try result is not checked, so this method returns the same way whether or not the
        // system is assigned.
        context.ProjectBuilder.TryAssignSystem(context.ReadAccess, context.Composition.Id, new InstanceId(facade.SystemId));
    }
}
