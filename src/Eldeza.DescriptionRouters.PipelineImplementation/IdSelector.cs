/*
 * Holds reusable static delegates that project identifiers onto related identifiers. A FamilyId
 * maps to its data object, the model of its top object or its bottom instance, and a
 * ProductInstanceId maps to the model of its top object.
 */
using Eldeza.Bim;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.DescriptionRouters.PipelineImplementation;

internal static class IdSelector
{
    public static readonly Func<FamilyId, RepositoryObjectId> FamilyIdToRepositoryObjectId = id => id.DataObjectId;
    public static readonly Func<FamilyId, ModelId> FamilyIdToModelIdOfTopObject = id => id.TopObjectId.ModelId;
    public static readonly Func<FamilyId, ProductInstanceId> ProductInstanceOfFamilyIdSelector = id => id.GetBottomInstanceId();
    public static readonly Func<ProductInstanceId, ModelId> ProductInstanceIdToModelIdOfTopObject = id => id.TopObjectId.ModelId;
    public static readonly Func<RepositoryObjectId, ModelId> RepositoryObjectIdToModelId = RouterSelectors.RepositoryObjectIdToModelId;
    /// <summary>
    /// The Optional is always built with a value here, never left empty.
    /// </summary>
    public static readonly Func<ProductInstanceId, Optional<ModelId>> ProductInstanceIdToOwnerProduct = id => new Optional<ModelId>(id.TopObjectId.ModelId);
}
