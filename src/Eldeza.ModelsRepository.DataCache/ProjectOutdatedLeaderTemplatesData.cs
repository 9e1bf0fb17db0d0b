/*
 * Wraps a project's outdated leader template cache entries in a write-protected list, checked once
 * at construction, and exposes them both typed and as generic inner cache entries.
 */
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache
{
	public sealed class ProjectOutdatedLeaderTemplatesData : IProjectOutdatedLeaderTemplatesData, IDataWithInnerEntries
	{
		public ProjectOutdatedLeaderTemplatesData(
			ConstantList<IDataCacheEntry<IOutdatedLeaderTemplateData>> outdatedLeaderTemplates)
		{
			// ConstantList is a struct and cannot be null, so its IsValid flag goes to the guard
			// instead, which rejects an uninitialized list.
			ThrowIf.Argument.IsStructNotInitialized(outdatedLeaderTemplates.IsValid, nameof(outdatedLeaderTemplates));

			OutdatedLeaderTemplates = outdatedLeaderTemplates;
		}

		/// <summary>
		/// AsEnumerable yields the typed entries, which convert to object-typed entries through the
		/// variance of IDataCacheEntry.
		/// </summary>
		public IEnumerable<IDataCacheEntry<object>> InnerCacheEntries => OutdatedLeaderTemplates.AsEnumerable();
		public ConstantList<IDataCacheEntry<IOutdatedLeaderTemplateData>> OutdatedLeaderTemplates { get; }
	}
}
