/*
 * Turns a product composition's current-level property into a contained-in relation during the
 * profile pass. The base constructor resolves the field id of IProductCurrentLevel.LevelId from
 * the selector lambda. SetProperty evaluates the matching property instance and links the
 * composition to that level.
 */
using System.Linq.Expressions;
using Eldeza.ModelsRepository.BasicData.Levels;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Services;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders.ProfilePass.ExportPropertyBuilders;

/// <summary>
/// Represents a <see cref="ISpecificModelPropertySetter"/> for the current level.
/// </summary>
[SpecificModelPropertySetter]
internal sealed class CurrentLevelModelPropertySetter : SpecificModelPropertySetterBase<IProductCurrentLevel, InstanceId>
{
    /// <inheritdoc />
    public CurrentLevelModelPropertySetter(IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider) :
        base(fieldIdProvider, facade => facade.LevelId)
    {
        // The base constructor runs before this body and has already checked and used this
        // argument.
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider);
    }

    /// <inheritdoc />
    public override void SetProperty(IRepositoryReadAccess readAccess,
        IfcProjectDataTransferObjectBuilder exportResultBuilder, IReadOnlyProductInstanceComposition composition,
        IReadOnlyPropertyInstance property)
    {
        // Only three arguments are guarded; readAccess is never used in this method.
        Guard.ThrowIf.Argument.IsNull(composition);
        Guard.ThrowIf.Argument.IsNull(property);
        Guard.ThrowIf.Argument.IsNull(exportResultBuilder);

        // The evaluated value is cast rather than tested, so a value of another type throws
        // InvalidCastException instead of being skipped.
        var value = (InstanceId)property.Evaluate().Value;
        // An empty level id adds no relation.
        if (!value.Equals(InstanceId.Empty))
        {
            // The composition's own id is the contained element here, not a family id as in the
            // default pass.
            exportResultBuilder.TryAddContainedInRelation(composition.Id, value.GetBottomInstanceId());
        }
    }
}
