/*
 * Works out, for a stamp family being moved, which family must move first and with what
 * transformation.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ServerUtils.Moving.DependencyProviders;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class StampMovedFamilyDependencyProvider : SpecificMovedFamilyDependencyProviderBase<IStamp>
{
    /// <summary>
    /// The parent stamp's transformation is passed as an extra parameter when the family id parses
    /// as a stamp part and that parent stamp exists. The parent is listed as moved-before only when
    /// it is itself among the moved objects.
    /// </summary>
    protected override MovedObjectWithDependencies GetMovedFamilyDependencies(
        IStamp facade,
        ConstantList<ProductInstanceOrFamilyId> movedObjects,
        IRepositoryReadAccess connection)
    {
        Guard.ThrowIf.Argument.IsNull(facade);
        // A default-constructed ConstantList is rejected here.
        Guard.ThrowIf.Argument.IsStructNotInitialized(movedObjects.IsValid, nameof(movedObjects));
        Guard.ThrowIf.Argument.IsNull(connection);

        ProductInstanceOrFamilyId familyToMoveId = new(facade.FamilyId);
        if (!StampPartId.TryParse(facade.FamilyId, out StampPartId stampPartId) ||
            !connection.TryGetPredefinedFamily(stampPartId.StampId, out IReadOnlyPredefinedFamily? stampFamily))
        {
            // If the id is not a stamp part, or the parent stamp is not found, the family moves on
            // its own without dependencies.
            return new(familyToMoveId);
        }

        ProductInstanceOrFamilyId stampFamilyId = new(stampPartId.StampId);
        var familiesToBeMovedBefore = movedObjects.Contains(stampFamilyId)
            ? ConstantList.Create(stampFamilyId)
            : ConstantList<ProductInstanceOrFamilyId>.Empty;

        return new(
            familyToMoveId,
            familiesToBeMovedBefore,
            new MovedObjectAdditionalParameters(stampFamily.As<IStamp>().Transformation));
    }
}
