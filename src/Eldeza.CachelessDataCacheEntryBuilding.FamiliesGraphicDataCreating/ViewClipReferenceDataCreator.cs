/*
 * Builds a data cache entry for a view clip reference directly from the reference, keyed by its
 * family id. The entry is empty when the reference has no source view. Otherwise it holds data
 * wrapping the reference itself with no grip groups.
 */
using System;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.ViewReferences;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ViewClipReferenceDataCreator : IDrawableFamilyDataCreator {
    /// <summary>
    /// Names the family interface this creator handles; only IViewClipReference instances pass the
    /// check in Create.
    /// </summary>
    public Type FamilyInterfaceType => typeof(IViewClipReference);
    public IDataCacheEntry<IDrawableFamilyData> Create(IDrawable family, IRepositoryReadAccess readConnection) {
        ThrowIf.Argument.IsNull(family, nameof(family));
        // Any other drawable kind is rejected, with its runtime type in the message.
        if(family is not IViewClipReference viewClipReference) {
            throw new InvalidOperationException($"Unsupported type: {family.GetType()}");
        }
        InstanceId id = viewClipReference.FamilyId.AsUntyped();
        // An empty source view id yields an entry with no data rather than an error.
        if(viewClipReference.SourceViewId.IsEmpty) {
            return CachelessDataCacheEntry.Empty<IViewClipReferenceData>(id);
        }
        return CachelessDataCacheEntry.FromData(id, (IViewClipReferenceData)new ViewClipReferenceData(Array.Empty<IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Grips.GripGroup>>(), null, viewClipReference));
    }
}
