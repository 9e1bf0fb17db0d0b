/*
 * Wraps the outdated linear volume cache entries in a write-protected list and reports them as
 * inner cache entries. Unlike the leader template wrapper, it implements no project-specific data
 * interface.
 */
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
	public sealed class ProjectOutdatedLinearVolumeData : IDataWithInnerEntries
	{
		public ProjectOutdatedLinearVolumeData(
			ConstantList<IDataCacheEntry<OutdatedLinearVolumeData>> outdatedLinearVolumes)
		{
			// The list is a struct, so it is checked through IsValid rather than for null.
			ThrowIf.Argument.IsStructNotInitialized(outdatedLinearVolumes.IsValid, nameof(outdatedLinearVolumes));

			OutdatedLinearVolumes = outdatedLinearVolumes;
		}

		public ConstantList<IDataCacheEntry<OutdatedLinearVolumeData>> OutdatedLinearVolumes { get; }

		public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => OutdatedLinearVolumes.AsEnumerable();
	}
}
