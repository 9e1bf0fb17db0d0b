/*
 * Turns a product composition's current-system property into a system assignment during the
 * profile pass. The base constructor resolves the field id of ICurrentSystemSelection.SystemId.
 * SetProperty evaluates the property instance and passes the id to TryAssignSystem.
 */
using System.Linq.Expressions;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

/// <summary>
/// Represents a <see cref="ISpecificModelPropertySetter" /> for the current system.
/// </summary>
[SpecificModelPropertySetter]
internal sealed class CurrentSystemModelPropertySetter : SpecificModelPropertySetterBase<ICurrentSystemSelection,
    RepositoryObjectId>
{
    /// <inheritdoc />
    public CurrentSystemModelPropertySetter(IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider) :
        base(fieldIdProvider, facade => facade.SystemId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider);
    }

    /// <inheritdoc />
    public override void SetProperty(IRepositoryReadAccess readAccess,
        IfcProjectDataTransferObjectBuilder exportResultBuilder, IReadOnlyProductInstanceComposition composition,
        IReadOnlyPropertyInstance property)
    {
        // Read access is required here, unlike in the level setter, because TryAssignSystem
        // receives it.
        Guard.ThrowIf.Argument.IsNull(readAccess);
        Guard.ThrowIf.Argument.IsNull(exportResultBuilder);
        Guard.ThrowIf.Argument.IsNull(composition);
        Guard.ThrowIf.Argument.IsNull(property);

        // The value is a RepositoryObjectId, not an InstanceId, so it is cast to that type and
        // wrapped before use.
        var value = (RepositoryObjectId)property.Evaluate().Value;
        // There is no empty check: every evaluated value is passed on together with the
        // composition's id.
        exportResultBuilder.TryAssignSystem(readAccess, composition.Id, new InstanceId(value));
    }
}
