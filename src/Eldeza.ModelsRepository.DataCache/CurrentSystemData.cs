/*
 * Carries an optional cache entry for the current system and exposes it as the only nested entry
 * when it is set.
 */
using System.Collections.Generic;

using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
    public sealed class CurrentSystemData : ICurrentSystemData
    {
        public CurrentSystemData(IDataCacheEntry<SystemData> systemData)
        {
            CurrentSystem = systemData;
        }

        public IDataCacheEntry<SystemData> CurrentSystem { get; }

        #region IDataWithInnerEntries Members

        public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries
        {
            get
            {
                // The constructor accepts null, so this yields nothing when no system entry is
                // given, and one entry otherwise.
                if (CurrentSystem != null)
                {
                    yield return CurrentSystem;
                }
            }
        }

        #endregion
    }
}
