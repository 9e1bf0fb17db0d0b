/*
 * Supplies extra clone data for stamp families, but only when the source and destination views are
 * the same and not null. A family that FamilyByTemplateIdProvider maps to a table-stamp template
 * gets template instance values plus the stamp's opened field locks. Any other stamp gets every
 * table-in-stamp of the source view that points at it, as extra sources with the same
 * transformation.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Core.Container.Attributes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.Cloning;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Views;
using Eldeza.ServerUtils.Cloning;
using Prisarix.Collections.Enumerators;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected;
using Prisarix.Collections.WriteProtected.Extensions;

namespace Eldeza.ServerUtils.CloningPreprocessing.AdditionalSources;

[InstancePerMatchingLifetimeScope(typeof(Core.Container.LifetimeScopes.IProjectLifetimeTag))]
internal sealed class ConcurrentAdditionalCloneDataForStampProvider : IConcurrentAdditionalCloneDataForPredefinedFamilyProvider
{
    public Type FamilyBaseType => typeof(IStamp);
    
    public AdditionalCloneData Provide(IReadOnlyPredefinedFamily family, Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection)
    {
	    Guard.ThrowIf.Argument.IsNull(family);
	    Guard.ThrowIf.Argument.IsNull(viewsCloningContext);
	    Guard.ThrowIf.Argument.IsNull(connection);
	    
        // Different or null views mean nothing extra is cloned.
        if (!viewsCloningContext.AreViewsSameAndNotNull)
        {
            return AdditionalCloneData.Empty();
        }

        // Both checks must pass, and the template id found for the part is then used as the stamp
        // id.
        if (FamilyByTemplateIdProvider.IsFamilyByTableStampPart(family.Id) && FamilyByTemplateIdProvider.TryGetTemplateByFamilyId(family.Id, out var stampId))
        {
	        return GetPartInstanceValues(family.Id, stampId, viewsCloningContext, connection);
        }
	    
	    // GetTablesInStamp is an iterator, so the source view is scanned only as the returned
	    // sequence is enumerated.
	    return AdditionalCloneData.WithSources(GetTablesInStamp(family, transformBy, viewsCloningContext.SourceView));
    }
    
    private static AdditionalCloneData GetPartInstanceValues(FamilyId partFamilyId, FamilyId stampId, ViewsCloningContext viewsCloningContext, IRepositoryReadAccess connection)
    {
	    // Empty data results if the stamp is not in the repository or no template instance values
	    // can be built for the part.
	    if (!connection.TryGetPredefinedFamily(stampId, out var stamp) || !InstanceValuesToCloneFromTemplateFamilyCreator.TryCreateInstanceValuesToCloneFromTemplateFamily(viewsCloningContext, partFamilyId, out var partInstanceValues))
	    {
		    return AdditionalCloneData.Empty();
	    }
	    
	    List<AdditionalInstanceValues> instancesValues = new List<AdditionalInstanceValues> { new AdditionalInstanceValues(partInstanceValues, stamp) };

	    // Locks are added only when they can be built; without them the part values are still
	    // returned.
	    if (TryCreatePartLocksOfStampToClone(viewsCloningContext, stampId, out var partLocks))
	    {
		    instancesValues.Add(new AdditionalInstanceValues(partLocks, stamp));
	    }
	    
	    return new AdditionalCloneData
	    (
		    Enumerable.Empty<AdditionalCloneSource>(),
		    instancesValues
	    );
    }
    
    private static bool TryCreatePartLocksOfStampToClone(ViewsCloningContext viewsCloningContext, FamilyId stampId, [MaybeNullWhen(false)] out InstanceValuesToClone partLocks)
    {
	    var familyByTemplateIdsId = FamiliesByTemplateIdsProvider.FamilyByTableStampPartId;
	    
	    // The source part reflection must exist and the destination one must be an
	    // IReadWriteRepositoryObject, because it becomes the writable target of the lock set.
	    if (!viewsCloningContext.AreViewsSameAndNotNull ||
	        !viewsCloningContext.SourceView.GetObjectReflection().TryGetObject(familyByTemplateIdsId, out IReadOnlyRepositoryObject? sourcePartReflection) ||
	        !viewsCloningContext.DestinationView.GetObjectReflection().TryGetObject(familyByTemplateIdsId, out var destinationPartReflection) ||
	        destinationPartReflection is not IReadWriteRepositoryObject subscribedPartReflection)
	    {
		    partLocks = null;
		    return false;
	    }
    	
	    // Keeps only the opened fields whose family DataObjectId equals the stamp's, so fields of
	    // other families are left out.
	    var locks = sourcePartReflection.GetObjectReflection()
		    .GetCurrentContextOpenedFields()
		    .Where(fieldId => fieldId.FamilyId.DataObjectId == stampId.DataObjectId)
		    .ToConstantList();
    	
	    // This set carries no instance values, only the locks.
	    partLocks = new InstanceValuesToClone(sourcePartReflection, subscribedPartReflection, ConstantList<InstanceValue>.Empty, locks);
	    return true;
    }
    
    private static IEnumerable<AdditionalCloneSource> GetTablesInStamp(IReadOnlyPredefinedFamily stamp, Prisarix.Common.ValueObjects.Common.TransformationMatrix transformBy, IReadOnlyProductView sourceView)
    {
	    foreach (var tableInStamp in sourceView.GetPredefinedFamilies<ITableInStamp>())
	    {
		    // Tables are matched by their facade StampId against the stamp's Id; each match
		    // becomes a source with transformBy, paired with the stamp.
		    if (tableInStamp.Facade().StampId == stamp.Id)
		    {
			    yield return new AdditionalCloneSource(new CloneSourceWithTransformation(tableInStamp.AsRepositoryObject(), transformBy), stamp);
		    }
	    }
    }
}
