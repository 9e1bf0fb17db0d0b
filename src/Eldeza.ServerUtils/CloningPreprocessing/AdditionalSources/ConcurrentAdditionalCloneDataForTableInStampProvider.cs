/*
 * For a cloned table-in-stamp family, returns the table itself as one extra clone source with the
 * caller's transformation, paired with the stamp it belongs to.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ServerUtils.Cloning;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;

[InstancePerMatchingLifetimeScope(typeof(Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class ConcurrentAdditionalCloneDataForTableInStampProvider : IConcurrentAdditionalCloneDataForPredefinedFamilyProvider
{
    public Type FamilyBaseType => typeof(ITableInStamp);
    
    public AdditionalCloneData Provide(IReadOnlyPredefinedFamily family, Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection)
    {
	    Guard.ThrowIf.Argument.IsNull(family);
	    Guard.ThrowIf.Argument.IsNull(viewsCloningContext);
	    Guard.ThrowIf.Argument.IsNull(connection);
	    
        // Empty data is returned when the views differ or are null, or when the table's StampId
        // does not resolve to a family in the repository.
        if (!viewsCloningContext.AreViewsSameAndNotNull || 
            !connection.TryGetPredefinedFamily(family.As<ITableInStamp>().StampId, out var stamp))
        {
            return AdditionalCloneData.Empty();
        }
        
        // The source wraps the passed family itself; the resolved stamp is attached as its owner.
        return AdditionalCloneData.WithSources(new[] { new AdditionalCloneSource(new CloneSourceWithTransformation(family, transformBy), stamp) });
    }
}
