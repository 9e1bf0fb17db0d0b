/*
 * Builds the data entry for a table reference family. A reference whose SourceViewId is empty
 * yields an empty entry keyed by its family id. Otherwise the reference is wrapped with no grip
 * groups and an empty table view content entry, so no table content is read here.
 */
#nullable enable
namespace Eldeza.CachelessDataCacheEntryBuilding.FamiliesGraphicDataCreating
{
    using Core.Container.Attributes;
    using Core.Container.LifetimeScopes;
    using ModelsRepository.BasicData;
    using ModelsRepository.BasicData.Grips;
    using ModelsRepository.BasicData.Tables;
    using ModelsRepository.Connection;
    using ModelsRepository.DataCache;
    using ModelsRepository.DataCache.Tables;
    using Prisarix.Common.Guard;
    using System;

    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class TableReferenceDataCreator : IDrawableFamilyDataCreator
    {
        public Type FamilyInterfaceType => typeof(ITableReference);

        public IDataCacheEntry<IDrawableFamilyData> Create(IDrawable family, IRepositoryReadAccess readConnection)
        {
            // Only the family is null-checked; readConnection is not used anywhere in this method.
            ThrowIf.Argument.IsNull(family, nameof(family));

            if (family is not ITableReference tableReference)
                throw new InvalidOperationException($"Unsupported type: {family.GetType()}");

            var familyId = tableReference.FamilyId.AsUntyped();
            // Both the empty entry and the filled one are typed as ITableReferenceData, so callers
            // get the same entry type in either case.
            if (tableReference.SourceViewId.IsEmpty)
                return CachelessDataCacheEntry.Empty<ITableReferenceData>(familyId);

            // The entry is typed by the data's interface, the type the representation factory picks creators by.
            return CachelessDataCacheEntry.FromData(
                familyId,
                (ITableReferenceData)new TableReferenceData(
                    Array.Empty<IDataCacheEntry<GripGroup>>(),
                    CachelessDataCacheEntry.Empty<TableViewContent>(),
                    tableReference));
        }
    }
}
