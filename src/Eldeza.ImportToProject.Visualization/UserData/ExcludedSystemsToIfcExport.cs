/*
 * Holds the system ids left out of IFC export as their string forms. Create builds it from a set
 * of ids, Contains tests one id, and WithUpdatedSelection merges a new choice into a fresh copy.
 */
using System.Collections.Generic;
using Prisarix.StructLinq;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ImportToProject.Visualization.UserData
{
	using Prisarix.Common.Guard;

	internal sealed class ExcludedSystemsToIfcExport
	{
		/// <summary>
		/// A null SystemIds, possible since the setter is public, counts as containing nothing.
		/// </summary>
		public bool Contains(InstanceId id) => SystemIds?.Contains(id.ToString()) ?? false;

		public HashSet<string> SystemIds { get; set; } = new HashSet<string>();

		public ExcludedSystemsToIfcExport WithUpdatedSelection(ConstantSet<InstanceId> currentSystemIds, ConstantSet<InstanceId> excludedSystemIds)
		{
			ThrowIf.Argument.IsStructNotInitialized(currentSystemIds.IsValid, nameof(currentSystemIds));
			ThrowIf.Argument.IsStructNotInitialized(excludedSystemIds.IsValid, nameof(excludedSystemIds));

			var result = SystemIds != null ? new HashSet<string>(SystemIds) : new HashSet<string>();

			// Only ids in the current set are cleared, so stored ids outside it survive: stored
			// {A,B}, current {B,C}, excluded {C} gives {A,C}.
			foreach (var currentSystemId in currentSystemIds)
			{
				result.Remove(currentSystemId.ToString());
			}

			foreach (var excludedSystemId in excludedSystemIds)
			{
				result.Add(excludedSystemId.ToString());
			}

			return new ExcludedSystemsToIfcExport {SystemIds = result};
		}

		public static ExcludedSystemsToIfcExport Create(ConstantSet<InstanceId> systemIds)
		{
			ThrowIf.Argument.IsStructNotInitialized(systemIds.IsValid, nameof(systemIds));

			var convertedIds = systemIds.Select(id => id.ToString()).ToList().ToHashSet();
			return new ExcludedSystemsToIfcExport {SystemIds = convertedIds};
		}
	}
}
