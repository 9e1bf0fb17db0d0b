/*
 * Builds the policy that limits which families and fields the default property mapping exports, by
 * chaining exclusions on a builder and then calling Build.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Services;
using Prisarix.Common.Guard;

namespace Eldeza.Import.CommandHandlers.IfcExportFamilyBuilders;

internal static class IfcDefaultPropertyMappingPolicyConfiguration
{
    /// <summary>
    /// Build is called only after every exclusion in the chain has been added, so all of them end
    /// up in the returned policy.
    /// </summary>
    public static IIfcDefaultPropertyMappingPolicy Create(
        IConcurrentFamilyFacadeSchema familyFacadeSchema,
        IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider)
    {
        // Both arguments are checked before the builder is created, so a null argument fails here
        // at the guard rather than inside the builder.
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
        Guard.ThrowIf.Argument.IsNull(fieldIdProvider, nameof(fieldIdProvider));
        // The placement, classification and space geometry families are excluded whole, while only
        // SystemId is excluded from the current system selection.
        return new IfcDefaultPropertyMappingPolicyBuilder(familyFacadeSchema, fieldIdProvider)
            .ExcludeFamily<IAxis>()
            .ExcludeFamily<IGlobalTransformationMatrix>()
            .ExcludeFamily<IProductCategorization>()
            .ExcludeFamily<ISpaceGraphicModel>()
            .ExcludeFamily<ISpaceGrip>()
            .ExcludeField<ICurrentSystemSelection, RepositoryObjectId>(facade => facade.SystemId)
            .Build();
    }
}
