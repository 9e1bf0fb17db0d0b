/*
 * Specialises the family-ids provider for view keys and facades of type TFacade. The constructor
 * passes the facade schema and view-families dependency to the base and only checks them for null.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;

namespace Eldeza.Pipeline.BimBlocks;

public sealed class ConcurrentViewFamilyIdsProvider<TFacade> : ConcurrentFamilyIdsProvider<RepositoryObjectId,
    TFacade>, IConcurrentViewFamilyIdsProvider<TFacade> where TFacade : IFamilyFacadeBase
{
    public ConcurrentViewFamilyIdsProvider(IConcurrentFamilyFacadeSchema familyFacadeSchema,
        IDependencyWithUpdatedState<IConcurrentViewFamiliesProvider> viewFamiliesProvider)
        : base(familyFacadeSchema, viewFamiliesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema);
        Guard.ThrowIf.Argument.IsNull(viewFamiliesProvider);
    }
}
