/*
 * Pairs a family facade's cache entry with its grip group entries and exposes both as nested cache
 * entries.
 */
using System.Collections.Generic;

using Prisarix.Common.ValueObjects.Common;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Grips;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class DrawableFamilyDataDefinedByFacade<TFamilyFacade> : IDrawableFamilyDataDefinedByFacade<TFamilyFacade>
        where TFamilyFacade : class, IDrawable
    {
        public DrawableFamilyDataDefinedByFacade(
            IReadOnlyList<IDataCacheEntry<GripGroup>> grips,
            IDataCacheEntry<TFamilyFacade> familyCache)
        {
            // Grips are required, but the family cache entry may be null.
            Guard.ThrowIf.Argument.IsNull(grips);

            Grips = grips;
            FamilyCache = familyCache;
        }

        public IReadOnlyList<IDataCacheEntry<GripGroup>> Grips { get; }

        public IDataCacheEntry<TFamilyFacade> FamilyCache { get; }

        #region IDataWithInnerEntries Members

        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
        {
            get
            {
                // With no family entry the grips are returned alone. Otherwise the family entry
                // comes first, followed by the grips in their original order.
                if (FamilyCache == null)
                {
                    return Grips;
                }

                return Grips.Prepend<IDataCacheEntry<object>>(FamilyCache);
            }
        }

        #endregion
    }
}
